/*
 * Splits the active document's design bodies into one part per body under the main part, with
 * layers and custom properties set on each. OnUpdate enables the command only when the license
 * check passes. OnExecute runs BreakStructure. BreakStructure first makes sure the tube, sheet and
 * divers layers exist, then flattens the assembly and removes empty components through script
 * commands. It then rebuilds every body as its own component and deletes the old components. Last,
 * it removes layers left empty.
 */
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class BreakStructureCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.BreakStructure";
        public BreakStructureCapsule()
          : base(
              CommandName, Resources.BreakStructureText, Resources.BreakStructureImage, Resources.BreakStructureHint)
        {

        }

        protected override void OnUpdate(Command command)
        {
            // The command starts disabled, so it also stays disabled when the license call throws
            // and the catch block runs.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial (return code 0) is enough to enable
                // the command.
                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isLicenseGenuine;

                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;

                }
            }
            catch (LexActivatorException exception)
            {
                // The command stays disabled here because IsEnabled was set to false before the
                // try.
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            BreakStructure();
        }

        static void BreakStructure()
        {
            // Get the Active Document
            Document doc = Window.ActiveWindow?.Document ;

            // Nothing runs without an active window.
            Window window1 = Window.ActiveWindow;
            if (window1 == null)
                return;

            //On defini les layers tube et sheet si ils n'existent pas
            Layer layerTube = doc.GetLayer("tube");
            Layer layerSheet = doc.GetLayer("sheet"); 
            Layer layerDivers = doc.GetLayer("divers");

            // Tube and sheet layer colours come from user settings and only apply when the layer
            // is first created; existing layers keep their colours.
            Color colorTuple = Properties.Settings.Default.CB_colorText;
            Color colorSheet = Properties.Settings.Default.CB_color_plateText;


            if (layerTube == null)
                {
                    layerTube = Layer.Create(doc, "tube", (Color)colorTuple);
                }

                if (layerSheet == null)
                {
                    layerSheet = Layer.Create(doc, "sheet", (Color)colorSheet);

                }

            //On creer le layer divers si il n'existe pas
            if (layerDivers == null)
            {
                // Divers gets a fixed colour (alpha 255, red 175, green 143, blue 175) rather than
                // a setting.
                Color colorDiver = Color.FromArgb(255,175,143,175);
                layerDivers = Layer.Create(doc, "divers", colorDiver);
            }

            //On flatten l'assemblage
            var scriptEnvironment = ScriptEnvironment.GetOrCreate(false);
            // The assembly is flattened and empty components removed before the body pass, so that
            // pass starts from the structure these script commands leave; both bool results are
            // ignored.
            bool resultFlatten = scriptEnvironment.RunCommand("result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()))");

            //On efface les composants vide
            bool resultEmptyComponent = scriptEnvironment.RunCommand("result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))");


            Part originpart = doc.MainPart;
            ICollection<DesignBody> mainBodies = originpart.Bodies;
            // Bodies sitting directly in the main part each get wrapped in a new part and
            // component, so the descendant walk below also reaches them inside a component.
            if (mainBodies.Count != 0 ) {
                foreach (IDesignBody bodyOrigin in mainBodies)
                {
                    //On creee un part
                    Part partisolated = Part.Create(doc, bodyOrigin.Name);
                    //On associe le nouveau part au composant
                    Component instanceOrigin = Component.Create(originpart, partisolated);


                    //On défini le Body à partir du corps de chaque element isolé
                    DesignBody bodyInPart = DesignBody.Create(partisolated, bodyOrigin.Name, bodyOrigin.Master.Shape.Copy());

                    // In this first pass only the tube layer and its "classification" property are
                    // carried over; sheet and divers bodies keep the default layer on their
                    // copies.
                    if (bodyOrigin.Master.Layer == layerTube)
                    {
                        bodyInPart.Layer = layerTube;
                        CustomPartProperty.Create(partisolated, "classification", "tube");
                    }
                    // Deleting the source body leaves only the copy inside the new component.
                    bodyOrigin.Delete();
                }
            }


            // Descendant bodies are collected after the first pass, so the components created
            // there are included.
            var bodies = originpart.GetDescendants<IDesignBody>();
            ICollection<Component> originComposant = originpart.Components;

            var materialName = "";
            var profilName = "";
            foreach (IDesignBody bodyId in bodies)
            {
                IPart parentOrigin = bodyId.GetAncestor<IPart>();
                // Each body is renamed after the part that holds it, so the part and body created
                // for it below take that part's name.
                bodyId.Master.Name = parentOrigin.Master.Name;
            }

            // For each body, a new part and component are made under the main part, and the shape
            // is copied in. The new component is then given the placement of the component that
            // held the body, which keeps the copy where the original sat.
            foreach (IDesignBody bodyId in bodies)
            {
                //On creee un part
                Part originpart2 = Part.Create(doc, bodyId.Name);
                //On associe le nouveau part au composant
                Component instanceOrigin = Component.Create(originpart, originpart2);

                //On récupere le nom du composant holder
                IComponent originbody = bodyId.GetAncestor<IComponent>();


                //On défini le Body à partir du corps de chaque element isolé
                DesignBody nouveaudbody_2 = DesignBody.Create(originpart2, bodyId.Name, bodyId.Master.Shape.Copy());


                //On recopie les propriétés "materiau" et "profilName" dans les propriétes customs du composant
                if (originbody.Content.Master.CustomProperties.ContainsKey("ProfilName"))
                {
                    // ProfilName is copied only when the holding component's part has it;
                    // otherwise the new part gets no such property.
                    profilName = originbody.Content.Master.CustomProperties["ProfilName"].Value.ToString();
                    CustomPartProperty.Create(originpart2, "ProfilName", profilName);
                }

                if (originbody.Content.Master.CustomProperties.ContainsKey("ProfilSection"))
                {
                    // The ProfilSection value is read into materialName and stored under the same
                    // key on the new part.
                    materialName = originbody.Content.Master.CustomProperties["ProfilSection"].Value.ToString();
                    CustomPartProperty.Create(originpart2, "ProfilSection", materialName);
                }

                //On défini le layer
                if (bodyId.Master.Layer == layerTube)
                {
                    // Layers are compared as objects, so a body on a different layer named "tube"
                    // would not match.
                    nouveaudbody_2.Layer = layerTube;
                    CustomPartProperty.Create(originpart2, "classification", "tube");
                }
                if (bodyId.Master.Layer == layerSheet)
                {
                    nouveaudbody_2.Layer = layerSheet;
                    // Sheet bodies are coloured mid grey (128, 128, 128) whatever the sheet layer
                    // colour is.
                    Color colorNew = Color.FromArgb(255, 128, 128, 128);
                    nouveaudbody_2.SetColor(null, colorNew);
                    CustomPartProperty.Create(originpart2, "classification", "sheet");
                }

                if (bodyId.Master.Layer == layerDivers)
                {
                    // Divers bodies get the layer only, with no classification property.
                    nouveaudbody_2.Layer = layerDivers;
                }

                //On transforme le body en fonction de la placement location du composant
                instanceOrigin.Transform(bodyId.GetAncestor<IComponent>().Master.Placement);
            }

            //On supprime les composants original
            foreach (Component instanceToDelete in originComposant)
            {
                // The original components are deleted only after every body has been copied, since
                // the copies read shape, properties and placement from them.
                instanceToDelete.Delete();
            }


            //On efface les layer inutilisé
            var scriptEnvironment2 = ScriptEnvironment.GetOrCreate(false);
            // Layers that no longer hold anything are removed, which can include ones created at
            // the start of this method.
            bool resultClearLayer = scriptEnvironment2.RunCommand("result = Layers.DeleteEmpties()");

        }

    }
}
