/*
 * Restructures the active document so that each body ends up inside its own component. It runs
 * scripts to flatten the assembly and delete empty components, then moves each body of the main
 * part into a new part and component named after it. It then renames every descendant body after
 * its owning part. It adds a copy of each body in the part where that body's component points, and
 * finally deletes empty layers. The command is gated only by the license check, not by any
 * selection.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Application;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22.Examples
{
    class BreakStructureCopyCapsule : CommandCapsule


    {
        public BreakStructureCopyCapsule()
            : base("Weldments_v25r1.BreakStructureCopy", "Copy", Properties.Resources.BreakStructureImage, Properties.Resources.BreakStructureHint)
        { }

        public const string CommandName = "Weldments_v25r1.BreakStructureCopy";

        protected override void OnUpdate(Command command)
        {
            // The command is disabled before the license calls so that an exception leaves it off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int a = LexActivator.IsLicenseGenuine();
                int b = LexActivator.IsTrialGenuine();
                if (a == LexStatusCodes.LA_OK || b == LexStatusCodes.LA_OK)
                {
                    string str = "License is activated: " + a.ToString();
                    // Unlike the junction commands, no selection is required once the license
                    // check passes.
                    command.IsEnabled = true;
                }
                else
                {
                    string str = "License is not activated: " + a.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string str = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                MessageBox.Show(str);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            BreakStructure();
        }

        private static void BreakStructure()
        {
            Document doc = Window.ActiveWindow?.Document;

            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            ScriptEnvironment environment;
            // Passing false to GetOrCreate requests the script environment that is used to run the
            // assembly helper commands.
            environment = ScriptEnvironment.GetOrCreate(false);
            // The assembly is flattened and empty components are removed before bodies are read,
            // so the main part's bodies and components reflect the flattened structure.
            var result01 = environment.RunCommand("result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()))");
            var result = environment.RunCommand("result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))");


            Part part = doc.MainPart;

            var allBodies = part.Bodies;
            


          
            // Each body directly in the main part is moved into a new part named after it, wrapped
            // in a component of the main part. The move works by copying the body's shape and then
            // deleting the original body.
            if (allBodies.Count != 0)
            {
                foreach(var body in allBodies)
                {
                    Part newPart01 = Part.Create(doc, body.Name);
                    Component component01 = Component.Create(part, newPart01);
                    DesignBody designBody01 = DesignBody.Create(newPart01, body.Name, body.Master.Shape.Copy());
                    body.Delete();
                }
            }

            
            // All design bodies under the main part are collected here, including those in the
            // components created above.
            var BodiesInStruct = part.GetDescendants<IDesignBody>();
            var component = part.Components;

            foreach(var bodyTmp in BodiesInStruct)
            {
                var namePart = bodyTmp.GetAncestor<IPart>();
                // Each body takes the name of the part that owns it, for example a body in part
                // "Beam1" is renamed "Beam1".
                bodyTmp.Master.Name = namePart.Master.Name;
            }

            foreach(var body in BodiesInStruct)
            {
                var facesInBody = body.Master.Shape.Faces;
                var parentBody = body.GetAncestor<IComponent>();
                var copiedBody = body.Master.Shape.CopyFaces(facesInBody);

                // A second body with the same name and a copied shape is created in the master
                // part of the body's component; the original body stays, so each part ends up
                // holding two bodies.
                DesignBody designBody01 = DesignBody.Create(parentBody.Content.Master,body.Name, body.Master.Shape.Copy());
                
            }

            environment = ScriptEnvironment.GetOrCreate(false);
            // The script environment is fetched again to delete layers that are left empty after
            // the restructuring.
            var result02 = environment.RunCommand("result = Layers.DeleteEmpties()");


        }
    }
}
