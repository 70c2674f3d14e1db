/*
 * Builds a quantity table for the active document: OnUpdate enables the command only when a
 * license or trial check returns LA_OK and a window is open, and OnExecute then walks the main
 * part and every descendant part, counting occurrences per non-empty master. On a drawing sheet it
 * deletes the earlier tagged quantity table and adds a new one. In a 3D model it replaces the
 * "Annotation Plane" datum and places the table on it, taking a selected planar face into account.
 * CreateNoteDrawing and CreateNotePlane fill rows from each master's custom properties in the same
 * way and differ only in where they place the table and how they size it.
 */
#region Using directives

using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using ITrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Persistence;
using SpaceClaim.Api.V22.Persistence.Catalog;

using SpaceClaim.Api.V22.Scripting; //SpaceScript and type access required
using static SpaceClaim.Api.V22.Examples.SpaceScriptQueryExtension; //Static Extensions Methods Class
using static SpaceClaim.Api.V22.Examples.SpaceScriptExtension; //Static Extension Methods Class
using static SpaceClaim.Api.V22.SpaceScript; //SpaceScript types access
using SpaceClaim.Api.V22.Drafting;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal class CreateTableQtyCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.CreateTableQty";
        public CreateTableQtyCapsule()
            : base(CommandName, Properties.Resources.CreateTableQtyText, Properties.Resources.CreateTable,
                   Properties.Resources.CreateTableQtyHint)
        { }
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Disabled first, so a failed check or a thrown exception leaves the command
            // unavailable.
            command.IsEnabled = false;
            try

            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                string productId = "YOUR_PRODUCT_ID";
                LexActivator.PermissionFlags permissionFlags = LexActivator.PermissionFlags.LA_USER;
                LexActivator.SetProductId(productId, permissionFlags);
                int retval = LexActivator.IsLicenseGenuine();
                int retval1 = LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial is enough; beyond that, the command
                // also needs an active window.
                if (retval == LexStatusCodes.LA_OK || retval1 == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = window != null;

                }

            }
            catch (LexActivatorException ex)
            {
                // The error is shown to the user rather than rethrown, and the command stays
                // disabled.
                string text = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(text);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The scene is read as a general object so that the cast below can tell a drawing
            // sheet (non-null) from a model view (null).
            DocObject drawingOrPartMaster = Window.ActiveWindow.Scene;
            Window window = Window.ActiveWindow;
            Document selection = window.Document;



            Part selectPartMaster = selection.MainPart;

            // determine whether this is a drawing, or 3D model active
            DrawingSheet drawing = drawingOrPartMaster as DrawingSheet;
            // Dictionary to keep track of unique footprints
            Dictionary<Part, int> bom = new Dictionary<Part, int>();

            // Occurrences are mapped to their shared master, so a master used by three components
            // gets a count of 3.
            foreach (IPart instance in WalkParts(selectPartMaster))
            {
                // What we want here are the master parts
                Part partMaster = instance.Master;
                // only interested in non-empty parts
                if (partMaster.Bodies.Count == 0)
                    continue;

                // update count
                int count;
                // A master seen for the first time starts at 0 and is stored as 1 by the
                // pre-increment.
                if (!bom.TryGetValue(partMaster, out count))
                    count = 0;
                bom[partMaster] = ++count;
            }

            // Iterate unique part master footprints and create a table showing
            // the part name and quantity for each


            if (drawing != null)
            {
                // Only tables carrying the "TableQty" attribute set in CreateNoteDrawing are
                // removed, so running the command again replaces its own table without touching
                // any other table on the sheet.
                ICollection<Table> notes = drawing.Tables;
                foreach (Table note in notes)
                {
                    // only the quantity table made here before: the sheet's other tables stay
                    string tableQty;
                    if (note.TryGetTextAttribute("TableQty", out tableQty))
                        note.Delete();
                }

                // The sheet's centre in UV is computed and passed on, but CreateNoteDrawing
                // positions the table by a fixed point.
                PointUV center = drawing.Shape.BoxUV.Center;

                // create a table on the drawing
                CreateNoteDrawing(drawing, center, bom);
            }
            else if (selectPartMaster != null)
            {
                // delete previous plane
                ICollection<DatumPlane> notes = selectPartMaster.DatumPlanes;
                // Iterates a copied list, so deleting planes does not change the collection being
                // enumerated.
                foreach (DatumPlane note in notes.ToList())
                {
                    // Matches the name given at creation below, so each run leaves a single
                    // annotation plane.
                    if (note.Name == "Annotation Plane")
                        note.Delete();
                }
                Plane datumPlane = null;
                PointUV center = PointUV.Origin;

                // see if we're looking at a face
                IDesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
                // Anything other than a single selected design face leaves datumPlane null, and
                // the table then goes on the XY plane at the origin.
                if (face != null)
                {
                    // get the face's plane
                    ITrimmedSurface surface = face.Shape;
                    // A non-planar face yields null here, which also falls back to the XY plane.
                    datumPlane = surface.GetGeometry<Plane>();
                    if (datumPlane != null)
                    {
                        // center it
                        center = surface.BoxUV.Center;

                        // align the datum with the face normal
                        if (surface.IsReversed)
                        {
                            Frame frame = datumPlane.Frame;
                            // Negating DirY reverses the frame's normal so that it agrees with the
                            // reversed face. The V coordinate is negated to keep the same spatial
                            // point, so a centre of (0.1, 0.2) becomes (0.1, -0.2) in the flipped
                            // frame.
                            datumPlane = Plane.Create(Frame.Create(frame.Origin, frame.DirX, -frame.DirY));
                            center = PointUV.Create(center.U, -center.V);
                        }
                    }
                }

                // create it at the origin, by default
                if (datumPlane == null)
                    datumPlane = Plane.PlaneXY;

                DatumPlane datum = DatumPlane.Create(selectPartMaster, "Annotation Plane", datumPlane);

                // create the new note
                CreateNotePlane(datum, center, bom);
            }

        }
        /// <summary>
        /// Yields the given part first and then each descendant part, so the main part's own bodies
        /// are counted too.
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);

            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }
        /// <summary>
        /// Returns the document's file name without its extension for a saved main part (a path
        /// ending in "frame.scdoc" gives "frame"); any other part, or an unsaved main part, falls
        /// back to the part's own name.
        /// </summary>
        private static string GetPartName(Part partMaster)
        {
            Document masterDocument = partMaster.Document;
            // don't allow the main part to have a useless name
            if (partMaster == masterDocument.MainPart)
            {
                // try document name
                string path = masterDocument.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }

            return partMaster.Name;
        }
        /// <summary>
/// Create a table showing part names and the quantity for each
/// </summary>
private static void CreateNoteDrawing(DrawingSheet parent, PointUV center, Dictionary<Part, int> bom)
{
    Debug.Assert(parent != null, "parent != null");
    Window window = Window.ActiveWindow;
    Document document = window.Document;

    // A flat list read five entries per row: the header first, then name, quantity, length and two
    // angles for each listed master.
    List<string> texteOut = new List<string>();

    // Header
    texteOut.Add(Properties.Resources.TextName);
    texteOut.Add(Properties.Resources.TexteQte);
    texteOut.Add(Properties.Resources.TextLongueur);
    texteOut.Add(Properties.Resources.TexteAngle + "1");
    texteOut.Add(Properties.Resources.TexteAngle + "2");

    // Masters tagged "Occ" are skipped, and only masters with a "Qty" property get a row. The
    // quantity cell shows that property's value, not the occurrence count held in bom.
    foreach (KeyValuePair<Part, int> entry in bom)
    {
        if (entry.Key.CustomProperties.ContainsKey("Occ"))
        {
            continue;
        }
        if (entry.Key.CustomProperties.ContainsKey("Qty"))
        {
            texteOut.Add(entry.Key.Name.ToString());

            if (entry.Key.CustomProperties.ContainsKey("Qty"))
            {
                texteOut.Add(entry.Key.CustomProperties["Qty"].Value.ToString());
            }
            else
            {
                // Any missing property shows as "?", which keeps each row at exactly five entries.
                texteOut.Add("?");
            }

            if (entry.Key.CustomProperties.ContainsKey("Longueur"))
            {
                texteOut.Add(entry.Key.CustomProperties["Longueur"].Value.ToString());
            }
            else
            {
                texteOut.Add("?");
            }

            if (entry.Key.CustomProperties.ContainsKey("Angle1"))
            {
                texteOut.Add(entry.Key.CustomProperties["Angle1"].Value.ToString());
            }
            else
            {
                texteOut.Add("?");
            }

            if (entry.Key.CustomProperties.ContainsKey("Angle2"))
            {
                texteOut.Add(entry.Key.CustomProperties["Angle2"].Value.ToString());
            }
            else
            {
                texteOut.Add("?");
            }
        }
    }

    int nbLigne = 0;

    // Counts rows using the same test as the loop above. The array then matches texteOut exactly,
    // with nbLigne + 1 rows holding 5 × (nbLigne + 1) entries; for example, two qualifying masters
    // give 15 entries and a 3×5 array.
    foreach (KeyValuePair<Part, int> entry in bom)
    {
        if (!entry.Key.CustomProperties.ContainsKey("Occ") & entry.Key.CustomProperties.ContainsKey("Qty"))
        {
            nbLigne += 1;
        }
    }

    int nbColonne = 5;

    // The extra row holds the header.
    string[,] contenu1 = new string[nbLigne + 1, nbColonne];

    int kkk = 0;

    // Partie pour peupler contenu1
    int p = contenu1.GetLength(0);
    // Row i takes texteOut entries 5i to 5i + 4, with kkk advancing by five after each row.
    foreach (var i in Enumerable.Range(0, p))
    {
        contenu1[i, 0] = texteOut[kkk];
        contenu1[i, 1] = texteOut[kkk + 1];
        contenu1[i, 2] = texteOut[kkk + 2];
        contenu1[i, 3] = texteOut[kkk + 3];
        contenu1[i, 4] = texteOut[kkk + 4];
        kkk = kkk + 5;
    }

    PointUV position = PointUV.Create(0.05, 0.05);
    // create a body list note
    Table note = Table.Create(parent, position, LocationPoint.RightMid, 0.008, 100e-3, 4e-3, contenu1);
    // This tag is what OnExecute looks for on the next run to delete the old table.
    note.SetTextAttribute("TableQty", "oui");
    // Only columns 1 to 4 are resized; the name column keeps the width it was given when the table
    // was created.
    note.Columns[1].Width = 20e-3;
    note.Columns[2].Width = 30e-3;
    note.Columns[3].Width = 25e-3;
    note.Columns[4].Width = 25e-3;
}
		/// <summary>
/// Create a text on a plane with the part name and quantity for each
/// </summary>
private static void CreateNotePlane(DatumPlane datum, PointUV center, Dictionary<Part, int> bom)
{
    // Fills the table like CreateNoteDrawing, but missing angles show as "-" instead of "?".
    Debug.Assert(datum != null, "parent != null");
    Window window = Window.ActiveWindow;
    Document document = window.Document;

    List<string> texteOut = new List<string>();

    // Header
    texteOut.Add(Properties.Resources.TextName);
    texteOut.Add(Properties.Resources.TexteQte);
    texteOut.Add(Properties.Resources.TextLongueur);
    texteOut.Add(Properties.Resources.TexteAngle + "1");
    texteOut.Add(Properties.Resources.TexteAngle + "2");

    foreach (KeyValuePair<Part, int> entry in bom)
    {
        if (entry.Key.CustomProperties.ContainsKey("Occ"))
        {
            continue;
        }
        if (entry.Key.CustomProperties.ContainsKey("Qty"))
        {
            texteOut.Add(entry.Key.Name.ToString());

            if (entry.Key.CustomProperties.ContainsKey("Qty"))
            {
                texteOut.Add(entry.Key.CustomProperties["Qty"].Value.ToString());
            }
            else
            {
                texteOut.Add("?");
            }

            if (entry.Key.CustomProperties.ContainsKey("Longueur"))
            {
                texteOut.Add(entry.Key.CustomProperties["Longueur"].Value.ToString());
            }
            else
            {
                texteOut.Add("?");
            }

            if (entry.Key.CustomProperties.ContainsKey("Angle1"))
            {
                texteOut.Add(entry.Key.CustomProperties["Angle1"].Value.ToString());
            }
            else
            {
                texteOut.Add("-");
            }

            if (entry.Key.CustomProperties.ContainsKey("Angle2"))
            {
                texteOut.Add(entry.Key.CustomProperties["Angle2"].Value.ToString());
            }
            else
            {
                texteOut.Add("-");
            }
        }
    }

    int nbLigne = 0;

    // Uses the same row test as the fill loop, so the array size matches texteOut.
    foreach (KeyValuePair<Part, int> entry in bom)
    {
        if (!entry.Key.CustomProperties.ContainsKey("Occ") & entry.Key.CustomProperties.ContainsKey("Qty"))
        {
            nbLigne += 1;
        }
    }

    int nbColonne = 5;

    string[,] contenu1 = new string[nbLigne + 1, nbColonne];

    int kkk = 0;

    // Partie pour peupler contenu1
    int p = contenu1.GetLength(0);
    foreach (var i in Enumerable.Range(0, p))
    {
        contenu1[i, 0] = texteOut[kkk];
        contenu1[i, 1] = texteOut[kkk + 1];
        contenu1[i, 2] = texteOut[kkk + 2];
        contenu1[i, 3] = texteOut[kkk + 3];
        contenu1[i, 4] = texteOut[kkk + 4];
        kkk = kkk + 5;
    }

    // The face centre, possibly with V negated, or the origin when no planar face was selected.
    PointUV position = center;
    // create a body list note
    Table note = Table.Create(datum, position, LocationPoint.RightMid, 80e-3, 1e+0, 40e-3, contenu1);
    // Each column is ten times the width used on the drawing sheet.
    note.Columns[1].Width = 200e-3;
    note.Columns[2].Width = 300e-3;
    note.Columns[3].Width = 250e-3;
    note.Columns[4].Width = 250e-3;
}

        /// <summary>
        /// The active part's type, or Rigid when no window is open.
        /// </summary>
        private static PartType partType
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.ActivePart.Type;
                return PartType.Rigid;
            }
        }
    }
}
