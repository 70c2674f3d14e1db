using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Examples.Properties;
using System.IO;
using System.Text;
using System.Diagnostics;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Performs scan the element in the assembly and count table QTY
    /// </summary>
    class CreateTableQtyStructureCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.CreateTableQtyStructure";
        public CreateTableQtyStructureCapsule() : base(CommandName, Resources.CreateTableQtyStructureText, Resources.CreateTable, Resources.CreateTableQtyStructureHint){}
  
        /// <summary>
        /// Updates the button state. This verifies a window is open.
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // The active Document
            Window window = Window.ActiveWindow;
            
            // Assume false
            command.IsEnabled = false;
            
            try
            {
                // Set product information and data for floating license
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Check license status
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    // If a window is open, enable
                    command.IsEnabled = (window != null);

                }

            }
            catch (LexActivatorException ex)
            {

                // If error
                string errorMessage = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(errorMessage);

            }


        }

        /// <summary>
        /// Executes the macro - performs the check create table
        /// </summary>
        /// <remarks>From the central view**</remarks>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Get the active document window information.
            DocObject doc = Window.ActiveWindow.Scene;
            Window window = Window.ActiveWindow;
            Document d = window.Document;
            Part partDocument = d.MainPart;

            DrawingSheet DS = doc as DrawingSheet;

            // Create a dictionary (Part master object -> int) that will track the number of times that any given part is used in our design, 
            // including its usage as a component in a larger assembly:
            Dictionary<Part, int> bom = new Dictionary<Part, int>();

            foreach (IPart iPart in WalkParts(partDocument))
            {
                Part part = iPart.Master;

                // Ignore the part if it contains no bodies. This lets you choose whether to count pieces of design geometry:
                if (part.Bodies.Count == 0)
                    continue;

                int count;
                if (!bom.TryGetValue(part, out count))
                    count = 0;
                bom[part] = ++count;
            }

            // Build the Bill of Material text:
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<Part, int> pair in bom)
                builder.AppendFormat("{0} x {1}\n", pair.Value, GetPartName(pair.Key));
            
            if (DS != null)
            {
                // Position the note page center:
                PointUV center = DS.Shape.BoxUV.Center;
                CreateNoteFan(DS, center, bom, builder);
            }
            else if (partDocument != null)
            {
                // Otherwise get the current active plane or create an XY plane at the origin:
                Plane plane = null;
                PointUV center = PointUV.Origin; // XY plane 
                IDesignFace pickFace = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
                if (pickFace != null)
                {
                    ITrimmedSurface trimmedSurface = pickFace.Shape;
                    plane = trimmedSurface.GetGeometry<Plane>();
                    if (plane != null)
                    {
                        center = trimmedSurface.BoxUV.Center;
                        if (trimmedSurface.IsReversed)
                        {
                            Frame frame = plane.Frame;
                            plane = Plane.Create(Frame.Create(frame.Origin, frame.DirX, -frame.DirY));
                            center = PointUV.Create(center.U, -center.V);
                        }
                    }
                }
                if (plane == null)
                    plane = Plane.PlaneXY;

                DatumPlane datum = DatumPlane.Create(partDocument, "Annotation Plane", plane);
                CreateNotePlane(datum, center, bom, builder);
            }
        }
        /// <summary>
        /// Check parts
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);

            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }

        /// <summary>
        /// Deduce the name
        /// </summary>
        private static string GetPartName(Part partMaster)
        {
            Document document = partMaster.Document;
            if (partMaster == document.MainPart)
            {
                string path = document.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }

        /// <summary>
        /// Make a table
        /// </summary>
        /// <remarks>Create a table in drawing module</remarks>
        private static void CreateNoteFan(DrawingSheet parent, PointUV center, Dictionary<Part, int> bom, StringBuilder builder)
        {
            Debug.Assert(parent != null, "parent != null");

            // Create the quantity ist:
            foreach (KeyValuePair<Part, int> pair in bom)
                builder.AppendFormat("{0} x {1}\n", pair.Value, GetPartName(pair.Key));

            int rowNbre = bom.Count;
            int colNbre = 5;

            List<string> list = new List<string>();
            list.Add("Name");
            list.Add("Qty");
            list.Add("Longueur");
            list.Add("Angle1");
            list.Add("Angle2");

            foreach (KeyValuePair<Part, int> pair in bom)
            {

                list.Add(pair.Key.Name.ToString());
                list.Add(pair.Value.ToString());
                if (pair.Key.CustomProperties.ContainsKey("Longueur"))
                {
                    list.Add(pair.Key.CustomProperties["Longueur"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

                if (pair.Key.CustomProperties.ContainsKey("Angle1"))
                {
                    list.Add(pair.Key.CustomProperties["Angle1"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

                if (pair.Key.CustomProperties.ContainsKey("Angle2"))
                {
                    list.Add(pair.Key.CustomProperties["Angle2"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

            }

            string[,] elementsTest = new string[rowNbre + 1, colNbre];
            int ite = 0;
            foreach (int loop in (Enumerable.Range(0, elementsTest.GetLength(0))))
            {

                elementsTest[loop, 0] = list[ite];
                elementsTest[loop, 1] = list[ite + 1];
                // length
                elementsTest[loop, 2] = list[ite + 2];
                // angle 1
                elementsTest[loop, 3] = list[ite + 3];
                // angle 2
                elementsTest[loop, 4] = list[ite + 4];
                ite = ite + 5;
            }

            // Create a Table object 

            // Position the table in mm cordinates (multiple by 1e-3):
            PointUV pos = PointUV.Create(0.05, 0.05);

            Table ready = Table.Create(parent, pos, LocationPoint.UpperLeft, 8 / 1e3, 80.000 / 1e3, 4 / 1e3, elementsTest);

            ready.Columns[1].Width = 20 / 1e3;
            ready.Columns[2].Width = 30 / 1e3;
            ready.Columns[3].Width = 20 / 1e3;
            ready.Columns[4].Width = 20 / 1e3;
        }

        /// <summary>
        /// Make this table in datum
        /// </summary>
        private static void CreateNotePlane(DatumPlane datum, PointUV center, Dictionary<Part, int> bom, StringBuilder builder)
        {
            Debug.Assert(datum != null, "parent != null");

            // Create the quantity list:
            foreach (KeyValuePair<Part, int> pair in bom)
                builder.AppendFormat("{0} x {1}\n", pair.Value, GetPartName(pair.Key));

            int rowNbre = bom.Count;
            int colNbre = 5;

            List<string> list = new List<string>();
            list.Add("Name");
            list.Add("Qty");
            list.Add("Longueur");
            list.Add("Angle1");
            list.Add("Angle2");

            foreach (KeyValuePair<Part, int> pair in bom)
            {

                list.Add(pair.Key.Name.ToString());
                list.Add(pair.Value.ToString());
                if (pair.Key.CustomProperties.ContainsKey("Longueur"))
                {
                    list.Add(pair.Key.CustomProperties["Longueur"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

                if (pair.Key.CustomProperties.ContainsKey("Angle1"))
                {
                    list.Add(pair.Key.CustomProperties["Angle1"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

                if (pair.Key.CustomProperties.ContainsKey("Angle2"))
                {
                    list.Add(pair.Key.CustomProperties["Angle2"].Value.ToString());
                }
                else
                {
                    list.Add(string.Empty);
                }

            }

            string[,] elementsTest = new string[rowNbre + 1, colNbre];
            int ite = 0;
            foreach (int loop in (Enumerable.Range(0, elementsTest.GetLength(0))))
            {

                elementsTest[loop, 0] = list[ite];
                elementsTest[loop, 1] = list[ite + 1];
                // length
                elementsTest[loop, 2] = list[ite + 2];
                // angle 1
                elementsTest[loop, 3] = list[ite + 3];
                // angle 2
                elementsTest[loop, 4] = list[ite + 4];
                ite = ite + 5;
            }

            // Create a Table object 

            // Position the table in mm cordinates (multiple by 1e-3):
            PointUV pos = PointUV.Create(0.05, 0.05);

            Table ready = Table.Create(datum, pos, LocationPoint.UpperLeft, 8 / 1e2, 900.0 / 1e3, 5 / 1e2, elementsTest);

            ready.Columns[1].Width = 200 / 1e3;
            ready.Columns[2].Width = 300.0 / 1e3;
            ready.Columns[3].Width = 200 / 1e3;
            ready.Columns[4].Width = 200 / 1e3;
        }
    }
}
