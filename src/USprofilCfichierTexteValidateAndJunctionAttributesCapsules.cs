/*
 * Holds four command capsules. The C-profile command reads four inch dimensions for the combo-box
 * entry from profil_C.txt, converts them to metres and draws an eight-segment outline in the world
 * XY plane as design curves. It moves that outline to the start of the selected line or circle
 * curves, sweeps it into solid bodies, and tags each body's eight-edged planar faces with text
 * attributes. The outline curves are then deleted. The three junction-attribute commands act on
 * faces carrying the "coupe" attribute: hide clears their colour, show toggles it to red, and
 * delete removes the attribute from one selected face.
 */
#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Scripting;
using System.Windows.Forms;

using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using DrawingPoint = System.Drawing.Point;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;

using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
#region USprofil_C_fichierTexte_ValidateCapsule class
    /// <summary>
    /// Builds C-profile bodies along the selected curves, either as one sweep along all of them or
    /// as one component per curve, chosen by the InsertUPNBalayage combo box text.
    /// </summary>
    internal class USprofilCfichierTexteValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.USprofilCfichierTexteCValidate";

        public USprofilCfichierTexteValidateCapsule()
            : base(CommandName,
            Resources.InsertSquareProfilValidateText,
            Resources.InsertSquareProfilValidateImage,
            Resources.InsertSquareProfilValidateHint)
        {}

        protected override void OnUpdate(Command command)
        {
            Window w = Window.ActiveWindow;

            command.IsChecked = false;

            // SelectedDesignCurve counts every selected object, not only curves, so the button
            // enables on any selection and USprofilC rejects anything else when it runs.
            command.IsEnabled = SelectedDesignCurve.Count > 0;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            USprofilC();
        }

        #region User code

        /// <summary>
        /// Returns the whole active selection, or an empty array when there is no active window.
        /// </summary>
        private static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window w = Window.ActiveWindow;
                return w != null ? w.ActiveContext.Selection : new IDesignCurve[0];
            }
        }

        /// <summary>
        /// Step order matters: the selection is checked before any object is created, the outline
        /// curves are built once and reused by every sweep, and they are deleted only at the end or
        /// on the early return in the per-curve branch.
        /// </summary>
        private static void USprofilC()
        {
            // Reads Window.ActiveWindow without a null check; OnUpdate only enables the command
            // when something is selected, which needs a window.
            Document d = Window.ActiveWindow.Document;

            Window w = Window.ActiveWindow;
            Part part = w.Document.MainPart;

            ICollection<IDocObject> selectedCurves = w.ActiveContext.Selection;
            List<ITrimmedCurve> selectedCurvesList = new List<ITrimmedCurve>();

            //les courbes de trajectoire doivent être des lignes ou des cercles
            foreach (IDocObject selectedObject in selectedCurves)
            {
                IDesignCurve designcurve = selectedObject as IDesignCurve;
                // The check uses the runtime type name of the geometry, so only Line and Circle
                // pass; one non-curve or other curve aborts the whole command before anything is
                // created.
                if (designcurve == null || (designcurve.Shape.Geometry.GetType().Name != "Line" && designcurve.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }

            // The combo-box text is both the key looked up in the text file and the name of each
            // new part.
            string combobox = USprofilCfichierTexteComboBox.Command.Text;
            // If no line of the file matches, all four stay 0.0, and after conversion every
            // outline point lies on the origin.
            double a = 0.0;
            double b = 0.0;
            double c = 0.0;
            double d1 = 0.0;

            //lis le fichier texte du profil
            string[] fichiertexte = File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_C.txt");
            //pour chaque ligne 
            foreach (string line in fichiertexte)
            {
                char[] delimiterChars = { ' ' };
                // Splitting on one space means columns must be separated by exactly one space; two
                // spaces in a row produce an empty word and shift the columns.
                string[] words = line.Split(delimiterChars);

                //si la première colonne égale UPN_ dimension de l'UPN
                if (words[0] == USprofilCfichierTexteComboBox.Command.Text)
                {
                    // The loop does not stop at a match, so the last matching line wins.
                    // InvariantCulture means the file must use '.' as its decimal separator. A
                    // matching line with fewer than five words throws here.
                    a = double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                    b = double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                    c = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
                    d1 = double.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            // transforme pouce en mètre
            double a2 = a * 0.001 * 25.4;
            // Same rule as a2 above: inches × 25.4 gives millimetres, × 0.001 gives metres.
            // Example: 4 in → 4 × 0.001 × 25.4 = 0.1016 m.
            double b2 = b * 0.001 * 25.4;
            double c2 = c * 0.001 * 25.4;
            double d2 = d1 * 0.001 * 25.4;

            //dessine le profil de l'uPN

            
            Point point5 = Point.Create((a2) / 2, 0, 0);
            // The outline spans a2 along X, centred on the Y axis, from y = 0 to y = b2. With a =
            // 4, b = 2, c = 0.5 and d1 = 0.25 in, point5 is (0.0508, 0), point6 is (0.0508,
            // 0.0127), point7 is (0.04445, 0.0127) and point8 is (0.04445, 0.0508). Points 9–12
            // mirror them on the negative X side.
            Point point6 = Point.Create((a2) / 2, c2, 0);
            Point point7 = Point.Create((((a2) / 2) - d2), c2, 0);
            Point point8 = Point.Create((((a2) / 2) - d2), b2, 0);
            Point point9 = Point.Create((((-(a2) / 2) + d2)), b2, 0);
            Point point10 = Point.Create((((-(a2) / 2) + d2)), c2, 0);
            Point point11 = Point.Create(-(a2) / 2, c2, 0);
            Point point12 = Point.Create(-(a2) / 2, 0, 0);

            // Each segment starts where the previous one ends, and Line8 returns to point5, so the
            // eight segments form one closed loop.
            ITrimmedCurve Line1 = CurveSegment.Create(point5, point6);
            ITrimmedCurve Line2 = CurveSegment.Create(point6, point7);
            ITrimmedCurve Line3 = CurveSegment.Create(point7, point8);
            ITrimmedCurve Line4 = CurveSegment.Create(point8, point9);
            ITrimmedCurve Line5 = CurveSegment.Create(point9, point10);
            ITrimmedCurve Line6 = CurveSegment.Create(point10, point11);
            ITrimmedCurve Line7 = CurveSegment.Create(point11, point12);
            ITrimmedCurve Line8 = CurveSegment.Create(point12, point5);

            ICollection<ITrimmedCurve> curves1 = new List<ITrimmedCurve>();

            curves1.Add(Line1);
            curves1.Add(Line2);
            curves1.Add(Line3);
            curves1.Add(Line4);
            curves1.Add(Line5);
            curves1.Add(Line6);
            curves1.Add(Line7);
            curves1.Add(Line8);

            List<DesignCurve> curves2 = new List<DesignCurve>();
            foreach (ITrimmedCurve trimmedcurves in curves1)
            {
                // Creating the segments as design curves in the main part lets them be transformed
                // in place before each sweep and back after it.
                curves2.Add(DesignCurve.Create(part, trimmedcurves));
            }

            // One "tube" layer is shared by every body; it is created with the CB_colorText colour
            // only if the document has no layer of that name.
            Layer layer = d.GetLayer("tube");
            Color colorcouche = Settings.Default.CB_colorText;

            if (layer == null)
            {
                layer = Layer.Create(d, "tube", colorcouche);
            }

            // Collects the components made by the per-curve branch for the final selection; the
            // single-sweep branch adds nothing to it.
            List<IDocObject> groupes = new List<IDocObject>();

            DesignBody db = null;
            List<DesignBody> bodies = new List<DesignBody>();
            
            
           //création des tubes de profil UPN selon le balayage de la trajectoire
           if (InsertUPNBalayageComboBox.Command.Text == "Oui" || InsertUPNBalayageComboBox.Command.Text == "Yes")
           {

            // Every selected object passed the type check above, so each cast to IDesignCurve
            // holds here; all their shapes form one sweep trajectory.
            foreach (IDesignCurve designcurve in selectedCurves)
            {
                selectedCurvesList.Add(designcurve.Shape);
            }

            //désactive la sélection de courbe 
            w.ActiveContext.Selection = null;


            Point startPoint = selectedCurvesList[0].StartPoint;
            Point endPoint = selectedCurvesList[0].EndPoint;

            // For a closed curve, where start equals end (a full circle), the chord has no
            // direction, so the tangent at the start of its bounds is used. Otherwise the
            // direction is that of the chord from start to end.
            Direction direction = startPoint == endPoint ? selectedCurvesList[0].Geometry.Evaluate(selectedCurvesList[0].Bounds.Start).Tangent : Line.CreateThroughPoints(startPoint, endPoint).Direction;

            Frame frameBase = Frame.Create(startPoint, direction);
            // The swept body goes into a new part, placed as a component under the main part; this
            // branch sets no custom properties.
            Part newPart = Part.Create(d, combobox);

            Component comp = Component.Create(part, newPart);

            //avant de créer le balayge il faut recupérer les objets pour recréer le profil C
            Matrix matrix1 = Matrix.CreateMapping(frameBase);

            List<ITrimmedCurve> transformcurves = new List<ITrimmedCurve>();

            // pour chaque curve en utilisant DesignCurves
            foreach (DesignCurve dc in curves2)
            {
                // Transforming the design curves in place and collecting their shapes puts the
                // profile in the plane built from the same frame just below.
                dc.Transform(matrix1);
                transformcurves.Add(dc.Shape);
            }

            //creation du profil C
            Plane mastersketchplane = Plane.Create(frameBase);
            Profile Ccurves = new Profile(mastersketchplane, transformcurves);
            Body Ctube = Body.SweepProfile(Ccurves, selectedCurvesList);

            db = DesignBody.Create(newPart, "solid", Ctube);
            db.Layer = layer;
            bodies.Add(db);

            //on transforme les courbes de créations du profil C en l'inverse de la matrice de transformation pour a revenir sur la courbe de trajectoire
            foreach (DesignCurve dc in curves2)
            {
                // The inverse mapping returns the outline to the world origin, so the next use
                // starts from the same untransformed curves.
                dc.Transform(matrix1.Inverse);
            }

            }

            //création des tubes de profil UPN selon les courbes
           if (InsertUPNBalayageComboBox.Command.Text == "Non" || InsertUPNBalayageComboBox.Command.Text == "No")
           {
            // The per-curve branch makes one component, with its own part and body, for each
            // selected curve.
            foreach (IDesignCurve designcurve in selectedCurves)
            {
                // The trajectory list is emptied first so each sweep follows only its own curve.
                selectedCurvesList.Clear();

                selectedCurvesList.Add(designcurve.Shape);

                // A curve already profiled carries the ComboBoxColorCurves colour set below.
                // Meeting one shows a message, deletes the outline curves and returns. Components
                // already built for earlier curves in this loop are kept.
                Color? lineColor = designcurve.Master.GetColor(null);
                Color colorCurves_ = Properties.Settings.Default.ComboBoxColorCurves;
                //si la couleur de la courbe master est = à colorcurves (RED) le profil a déjà été appliqué, on supprime les courbes du profil et on sort de la commande
                if (lineColor != null && lineColor.Value == colorCurves_)
                {
                    MessageBox.Show(Resources.MessageProfilAppliqueText);

                    foreach (DesignCurve dc in curves2)
                    {
                        dc.Delete();                    
                    }
                    return;

                }

                // Marks the curve with the colour checked above before its body is built.
                designcurve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                
                Window.ActiveWindow.ActiveContext.Selection = null;

                Point startPoint = selectedCurvesList[0].StartPoint;
                Point endPoint = selectedCurvesList[0].EndPoint;

                CurveEvaluation line_circle = null;
                Direction direction = Direction.Zero;
                //circle
                if (designcurve.Master.Shape.Geometry.GetType().Name == "Circle")
                {
                    // For a circle, the start point and direction come from evaluating the curve
                    // at the start of its bounds, giving a point on the circle and its tangent
                    // there.
                    line_circle = designcurve.Shape.Geometry.Evaluate(designcurve.Shape.Bounds.Start);
                    startPoint = line_circle.Point;
                    direction = line_circle.Tangent;
                }
                //si la courbe est une ligne
                if (designcurve.Master.Shape.Geometry.GetType().Name == "Line")
                {
                    startPoint = selectedCurvesList[0].StartPoint;
                    endPoint = selectedCurvesList[0].EndPoint;
                    // For a line, the direction runs from its start point to its end point.
                    Line line = Line.CreateThroughPoints(startPoint, endPoint);
                    direction = line.Direction;
                }

                Frame frameBase = Frame.Create(startPoint, direction);


                Part newPart = Part.Create(d, combobox);

                Component comp = Component.Create(part, newPart);
                // Tags the new part with "classification" = "tube" and "ProfilName" = "UPN".
                CustomPartProperty prop = CustomPartProperty.Create(comp.Content.Master, "classification", "tube");
                CustomPartProperty prop2 = CustomPartProperty.Create(comp.Content.Master, "ProfilName", "UPN");

                //avant de créer le balayge il faut recupérer les objets pour recréer le profil C


                Matrix matrix1 = Matrix.CreateMapping(frameBase);

                List<ITrimmedCurve> transformcurves = new List<ITrimmedCurve>();

                // pour chaque curve en utilisant DesignCurves
                foreach (DesignCurve dc in curves2)
                {
                    dc.Transform(matrix1);
                    transformcurves.Add(dc.Shape);
                }

                //creation du profil C

                Plane mastersketchplane = Plane.Create(frameBase);
                Profile Ccurves = new Profile(mastersketchplane, transformcurves);
                Body Ctube = Body.SweepProfile(Ccurves, selectedCurvesList);

                db = DesignBody.Create(newPart, "solid", Ctube);
                db.Layer = layer;
                bodies.Add(db);

                //on transforme les courbes de créations du profil C en l'inverse de la matrice de transformation pour a revenir sur la courbe de trajectoire
                foreach (DesignCurve dc in curves2)
                {
                    dc.Transform(matrix1.Inverse);
                }

                // Each component is kept so that all of them are selected when the command ends.
                groupes.Add(comp);             

            }
            }

            // The faces kept are planar ones bounded by exactly eight edges, which matches the
            // eight-segment outline at each end of an open sweep. They get "facetoconnect",
            // "profil" and the "coupe" attribute that the junction commands below look for.
            foreach (DesignBody body in bodies)
            foreach (IDesignFace face in body.Faces)
            {
                //si la face n'est pas plane on continue
                string classfaces = ((SpaceClaim.Api.V22.Geometry.ISurfaceShape)face.Shape).Geometry.ToString();
                // Planarity is tested by comparing the geometry's ToString text with the Plane
                // type's full name.
                if (classfaces != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                  continue;
                }
                else 
                {
                    if (face.Edges.Count == 8)
                    {
                        face.Master.SetTextAttribute("facetoconnect", "oui");
                        face.Master.SetTextAttribute("profil", "UPN");
                        face.Master.SetTextAttribute("coupe", "null");
                    }
                }
                              
            }            

            //on supprime les courbes de balayge
            foreach (DesignCurve dc in curves2)
            {
                // The outline curves are removed once every sweep is done.
                dc.Delete();                    
            }

            // The components become the selection and the original trajectory curves the secondary
            // selection; after a single sweep the primary selection is an empty list.
            Window.ActiveWindow.ActiveContext.Selection = groupes;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selectedCurves;    
            
        }

        #endregion
    }
#endregion
}

namespace SpaceClaim.Api.V22.Examples
{

#region JunctionAttributesHideCapsule class
    /// <summary>
    /// Clears the colour override of every face that carries a "coupe" attribute, in the bodies of
    /// the components under the main part.
    /// </summary>
    internal class JunctionAttributesHideCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionAttributesHide";

        public JunctionAttributesHideCapsule()
            : base(CommandName,
            "hide",
            Resources.small,
            Resources.AddBiseauHint)
        { }

        #region User code
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window w = Window.ActiveWindow;
                return w != null ? w.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }

        /// <summary>
        /// Starts disabled; OnUpdate decides the real state.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Enables the command only when a window is open and either the license or the trial check
        /// returns 0. On a LexActivatorException the error is shown in a message box and the
        /// command stays disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //désactive les boutons
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // computer is licensed 
                if ((isLicenseGenuine == 0) || (isTrialGenuine == 0))
                {
                    string msgLicence = "License is activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = (Window.ActiveWindow != null);

                }
                // license Is Not Activated
                else
                {
                    string errMsgLicence = "License is not activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            // catches all exceptions thrown by LexActivator
            catch (LexActivatorException ex)
            {
                string errMsg = "Error code: " + ex.Code.ToString() + " " + "Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window w = Window.ActiveWindow;
            Part part = w.Document.MainPart;

            Debug.Assert(part != null, "part != null");
            String bodyFacesSettingsPropriete;
            String bodyFacesSettingsAlert;
            String attribut_coupe;

            // Only bodies reached through the components from GetDescendants are visited; bodies
            // owned directly by the main part are not.
            ICollection<IComponent> descendants = part.GetDescendants<IComponent>();
            foreach (IComponent descendant in descendants)
            {
                ICollection<IDesignBody> bodies = descendant.Content.Bodies;
                foreach (IDesignBody body in bodies)
                {
                    ICollection<IDesignFace> faces = body.Faces;
                    foreach (IDesignFace face in faces)
                    {
                        // The attribute's presence is what counts, not its value. SetColor(null,
                        // null) removes the face's own colour.
                        if (face.Master.TryGetTextAttribute("coupe", out attribut_coupe))
                        {
                            face.Master.SetColor(null, null);

                        }
                    }
                }
            }


        }

        #endregion
    }
    #endregion
}

namespace SpaceClaim.Api.V22.Examples
{

    #region JunctionAttributesShowCapsule class
    /// <summary>
    /// Toggles red on faces carrying a "coupe" attribute; repeated runs switch them between red and
    /// no colour of their own.
    /// </summary>
    internal class JunctionAttributesShowCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionAttributesShow";

        public JunctionAttributesShowCapsule()
            : base(CommandName,
            "show",
            Resources.small,
            Resources.AddBiseauHint)
        { }

        #region User code
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window w = Window.ActiveWindow;
                return w != null ? w.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            //désactive les boutons
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // computer is licensed 
                if ((isLicenseGenuine == 0) || (isTrialGenuine == 0))
                {
                    string msgLicence = "License is activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = (Window.ActiveWindow != null);

                }
                // license Is Not Activated
                else
                {
                    string errMsgLicence = "License is not activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            // catches all exceptions thrown by LexActivator
            catch (LexActivatorException ex)
            {
                string errMsg = "Error code: " + ex.Code.ToString() + " " + "Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window w = Window.ActiveWindow;
            Part part = w.Document.MainPart;

            Debug.Assert(part != null, "part != null");
            String bodyFacesSettingsPropriete;
            String bodyFacesSettingsAlert;
            String attribut_coupe;

            ICollection<IComponent> descendants = part.GetDescendants<IComponent>();
            foreach (IComponent descendant in descendants)
            {
                ICollection<IDesignBody> bodies = descendant.Content.Bodies;
                foreach (IDesignBody body in bodies)
                {
                    ICollection<IDesignFace> faces = body.Faces;
                    foreach (IDesignFace face in faces)
                    {
                        // Red faces lose their colour. Faces whose colour equals the body's turn
                        // red, and with no colour on either, null equals null and the face turns
                        // red. Faces with any other colour are left as they are.
                        if (face.Master.TryGetTextAttribute("coupe", out attribut_coupe))
                        {

                            //couleur = rouge
                            Color? faceColor = new Color?(Color.Red);
                            //la face est rouge on efface la couleur
                            if (face.Master.GetColor(null).Equals(faceColor))
                            {
                                face.Master.SetColor(null, null);
                            }
                            //la couleur est = la couleur du corps on affiche en rouge
                            else {
                                if (face.Master.GetColor(null) == body.Master.GetColor(null))
                                {
                                    face.Master.SetColor(null, faceColor);
                                }
                            }
                        }
                    }
                }
            }



        }

        #endregion
    }
    #endregion
}

namespace SpaceClaim.Api.V22.Examples
{

    #region JunctionAttributesDeleteCapsule class
    /// <summary>
    /// Removes the "coupe" attribute from the first selected object when it is a face carrying one,
    /// then clears the selection.
    /// </summary>
    internal class JunctionAttributesDeleteCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionAttributesDelete";

        public JunctionAttributesDeleteCapsule()
            : base(CommandName,
            "delete",
            Resources.ManualConnectEndFacesDroit1,
            Resources.AddBiseauHint)
        { }

        #region User code
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window w = Window.ActiveWindow;
                return w != null ? w.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            //désactive les boutons
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // computer is licensed 
                if ((isLicenseGenuine == 0) || (isTrialGenuine == 0))
                {
                    string msgLicence = "License is activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = (Window.ActiveWindow != null);

                }
                // license Is Not Activated
                else
                {
                    string errMsgLicence = "License is not activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            // catches all exceptions thrown by LexActivator
            catch (LexActivatorException ex)
            {
                string errMsg = "Error code: " + ex.Code.ToString() + " " + "Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window w = Window.ActiveWindow;
            Part part = w.Document.MainPart;

            Debug.Assert(part != null, "part != null");

            // The selection is copied into a list only to index its first element; any other
            // selected objects are ignored.
            ICollection<IDocObject> objects = w.ActiveContext.Selection;
            List<IDocObject> face_main_axis_list = new List<IDocObject>();
            foreach (IDocObject sc_object in objects)
            {
                face_main_axis_list.Add(sc_object);
            }

            // A first object that is not a design face gives null, and nothing is removed.
            var face = face_main_axis_list.Count > 0 ? face_main_axis_list[0] as IDesignFace : null;

            String bodyFacesSettingsPropriete;
            String bodyFacesSettingsAlert;
            String attribut_coupe;

            // Only the attribute is removed; any red colour set by the show command stays on the
            // face.
            if (face != null && face.Master.TryGetTextAttribute("coupe", out attribut_coupe)) {
                face.Master.RemoveTextAttribute("coupe");
            }
            // The selection is cleared whether or not an attribute was removed.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }

        #endregion
    }
    #endregion
}
