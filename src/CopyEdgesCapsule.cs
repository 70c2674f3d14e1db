/*
 * Turns selected bodies, faces or edges into loose design curves and removes the body they belong
 * to. OnUpdate checks the license and then the selection size. CopyEdges goes through the
 * selection and handles each object by the name of its runtime type. The three Selected properties
 * read the active window's selection.
 */
using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class CopyEdgesCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.CopyEdges";
        public CopyEdgesCapsule()
          : base(CommandName, Resources.CopyEdgesText, Resources.CopyEdgesImage, Resources.CopyEdgesHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            // The command starts disabled until the first OnUpdate runs.
            command.IsEnabled = false;


        }
        protected override void OnUpdate(Command command)
        {

            // Disabled by default, so a license exception leaves the command unavailable.
            command.IsEnabled = false;
    try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isLicenseGenuine;
    
                    // All three properties return the same active selection, and the last
                    // assignment decides. The command is therefore enabled when exactly one object
                    // is selected.
                    command.IsEnabled = SelectedEdge.Count == 1;
                    command.IsEnabled = SelectedFace.Count == 1;
                    command.IsEnabled = SelectedBody.Count == 1;
                }
                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;

                }
            }
            catch (LexActivatorException exception)
            {
                // The error is shown to the user and the command stays disabled.
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;
                MessageBox.Show(message);
            }
    }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CopyEdges();
        }

        static void CopyEdges()
        {
            // Get the Active Document
            Window window1 = Window.ActiveWindow;
            // Without an active window there is no selection to read.
            if (window1 == null)
                return;

            //On défini le chemin ou copie les edges
            var part = Window.ActiveWindow.Document.MainPart;

            //On défini la selection
            ICollection<IDocObject> selection = window1.ActiveContext.Selection;
       

            //On boucle sur le type de  géométry selectionné
            foreach (IDocObject simpleCoord in selection)
            {
                // Types are matched by their exact runtime class name, so any selected object
                // whose class is not one of the six names checked below is ignored.
                if (simpleCoord.GetType().Name == "DesignBody")
               {
                    IDesignBody DesignBody1 = simpleCoord as IDesignBody;
                    var edges = DesignBody1.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        // Every curve goes into the document's main part, whichever part held the
                        // body.
                        DesignCurve.Create(part, curve);
                    }
                     ((IDeletable)simpleCoord).Delete();
                }
           
            // The "General" class names are handled the same way as the plain ones.
            if (simpleCoord.GetType().Name == "DesignBodyGeneral")
                {
                    IDesignBody DesignBody1 = simpleCoord as IDesignBody;
                    var edges = DesignBody1.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        DesignCurve.Create(part, curve);
                    }
                    ((IDeletable)simpleCoord).Delete();

                }

                    if (simpleCoord.GetType().Name == "DesignFaceGeneral")
                {
                    IDesignFace DesignFace1 = simpleCoord as IDesignFace;
                    // For a face, all edges of its parent body are copied, not just the face's own
                    // edges.
                    var edges = DesignFace1.Parent.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        DesignCurve.Create(part, curve);
                    }
                    ((IDeletable)simpleCoord.Parent).Delete();

                }

                if (simpleCoord.GetType().Name == "DesignFace")
                {
                    IDesignFace DesignFace1 = simpleCoord as IDesignFace;
                    var edges = DesignFace1.Parent.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        DesignCurve.Create(part, curve);
                    }
                    ((IDeletable)simpleCoord.Parent).Delete();


                }


                if (simpleCoord.GetType().Name == "DesignEdgeGeneral")
                {
                    IDesignEdge DesignEdge1 = simpleCoord as IDesignEdge;
                    // A selected edge, like a face, copies every edge of its parent body before
                    // that body is deleted.
                    var edges = DesignEdge1.Parent.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        DesignCurve.Create(part, curve);

                    }
                    ((IDeletable)simpleCoord.Parent).Delete();

                }
                if (simpleCoord.GetType().Name == "DesignEdge")
                {
                    IDesignEdge DesignEdge1 = simpleCoord as IDesignEdge;
                    var edges = DesignEdge1.Parent.Edges;
                    foreach (IDesignEdge edge in edges)
                    {
                        ITrimmedCurve curve = edge.Shape;
                        DesignCurve.Create(part, curve);
                    }
                    ((IDeletable)simpleCoord.Parent).Delete();


                }
            }

       
        }

        /// <summary>
        /// Returns the whole active selection when a window is open, or an empty array otherwise.
        /// </summary>
        static ICollection<IDocObject> SelectedEdge
        {
            get
            {
                Window window1 = Window.ActiveWindow;
 
                if (window1 != null)
                    return window1.ActiveContext.Selection;
                return new IDesignEdge[0];
            }
        }
        /// <summary>
        /// Gives the same result as SelectedEdge: the full selection, or empty when no window is
        /// open.
        /// </summary>
        static ICollection<IDocObject> SelectedFace
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.Selection;
                return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Also the full selection or an empty array, so the three Count checks in OnUpdate test
        /// the same number.
        /// </summary>
        static ICollection<IDocObject> SelectedBody
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.Selection;
                return new IDesignBody[0];
            }
        }
    }
}
