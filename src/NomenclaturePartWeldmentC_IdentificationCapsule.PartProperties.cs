/*
 * Names weldment components and records their length and end angles as custom part properties. The
 * Rename methods build or extend the component template name from dimension strings rounded with
 * Math.Round, followed by an "-L" length suffix, and store that length under Longueur. Angle and
 * AngleAll take two planar faces, measure each normal against a frame's DirY, and store the
 * results under Angle1 and Angle2. Every method returns without writing anything when no window is
 * active. Each property write updates the key on Content.Master if it exists and creates it
 * otherwise.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Application;


namespace SpaceClaim.Api.V22.Examples
{
    partial class NomenclaturePartWeldmentC_IdentificationCapsule : CommandCapsule
    {

        /// <summary>
        /// Appends "-L" and the rounded length to the existing template name, so a second call on
        /// the same component adds a second suffix: a name "P" with lg "600.4" becomes "P-L600",
        /// then "P-L600-L600".
        /// </summary>
        static void RenameOther(IComponent mycomp, string lg)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            // Double.Parse uses the current culture and throws FormatException on text that is not
            // a number, before anything is written. Math.Round rounds halves to even, so "1250.5"
            // gives "1250" and "1251.5" gives "1252".
            string lgR = Math.Round(Double.Parse(lg)).ToString();
            mycomp.Master.Template.Name = mycomp.Master.Template.Name + "-L" + lgR;
            // Update-or-create keeps one Longueur entry on the content master: an existing value
            // is overwritten, and a missing one is created with the rounded length.
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
        }
        /// <summary>
        /// Replaces the template name outright, so repeated calls with the same inputs give the
        /// same name. Stores both the length and the profile name as properties.
        /// </summary>
        static void Rename(IComponent mycomp, string profilName, string bb0, string bb1, string d0, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string b0 = Math.Round(Double.Parse(bb0)).ToString();
            string b1 = Math.Round(Double.Parse(bb1)).ToString();
            // The thickness keeps one decimal, while the widths and the length are rounded to
            // whole numbers.
            string d = Math.Round(Double.Parse(d0),1).ToString();
            string lgR = Math.Round(Double.Parse(lg)).ToString();
            // Example: profilName "P", bb0 "40.2", bb1 "20.7", d0 "3.3" and lg "600.4" give
            // "P_40x21x3.3-L600", using the current culture's decimal separator.
            mycomp.Master.Template.Name = profilName + "_" + b0 + "x" + b1 + "x" + d + "-L" + lgR;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
            // ProfilName holds the profile name exactly as passed, without the dimensions, and
            // uses the same update-or-create pattern.
            if (mycomp.Content.Master.CustomProperties.ContainsKey("ProfilName"))
            {
                mycomp.Content.Master.CustomProperties["ProfilName"].Value = profilName;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "ProfilName", profilName);
            }
        }

        /// <summary>
        /// Writes only Longueur. The name has no separator between the profile name and the rounded
        /// size, so profilName "HEA", bb0 "199.6" and lg "1000" give "HEA200-L1000".
        /// </summary>
        static void RenameHI(IComponent mycomp, string profilName, string bb0, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string f0 = Math.Round(Double.Parse(bb0)).ToString();
            string lgR = Math.Round(Double.Parse(lg)).ToString();
            mycomp.Master.Template.Name = profilName + f0 + "-L" + lgR;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
        }

        /// <summary>
        /// Takes the diameter and wall as doubles and rounds each to one decimal. The length text
        /// is used exactly as passed, unparsed and unrounded, in both the name and Longueur.
        /// </summary>
        static void RenameRond(IComponent mycomp, string profilName, double dia1, double ep, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            // Rounding to one decimal also sends halves to even: dia1 33.72 gives 33.7 and ep 3.25
            // gives 3.2, so profilName "R" with lg "500" gives "R_33.7x3.2-L500".
            dia1=Math.Round(dia1,1);
            ep=Math.Round(ep,1);
            string lgR = lg;
            mycomp.Master.Template.Name = profilName + "_" + dia1.ToString() + "x" + ep.ToString() + "-L" + lgR;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
        }

        /// <summary>
        /// Same name layout as Rename, but the thickness is rounded to a whole number and no
        /// ProfilName property is written. For example, bb0 "60", bb1 "40", d0 "5.6" and lg "800"
        /// give the suffix "_60x40x6-L800".
        /// </summary>
        static void RenameCorniere(IComponent mycomp, string profilName, string bb0, string bb1, string d0, string lg,IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string b0 = Math.Round(Double.Parse(bb0)).ToString();
            string b1 = Math.Round(Double.Parse(bb1)).ToString();
            string d = Math.Round(Double.Parse(d0)).ToString();
            string lgR = Math.Round(Double.Parse(lg)).ToString();
            mycomp.Master.Template.Name = profilName + "_" + b0 + "x" + b1 + "x" + d + "-L" + lgR;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
        }

        /// <summary>
        /// Same steps as RenameCorniere: three whole-number dimensions and the rounded length go
        /// into the name, and only Longueur is stored.
        /// </summary>
        static void RenameT(IComponent mycomp, string profilName, string bb0, string bb1, string d0, string lg,IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string b0 = Math.Round(Double.Parse(bb0)).ToString();
            string b1 = Math.Round(Double.Parse(bb1)).ToString();
            string d = Math.Round(Double.Parse(d0)).ToString();
            string lgR = Math.Round(Double.Parse(lg)).ToString();
            mycomp.Master.Template.Name = profilName + "_" + b0 + "x" + b1 + "x" + d + "-L" + lgR;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lgR;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lgR);
            }
        }

        /// <summary>
        /// Derives two end angles for one body. Each profile family collects planar faces by edge
        /// count (tubes and T also need a small area), exactly two must be found, and each normal's
        /// angle to the frame's DirY becomes degrees away from perpendicular. Both angles start at
        /// 0, so a profile name no branch matches, or a candidate count other than two, still
        /// writes "0" to Angle1 and Angle2.
        /// </summary>
        static void Angle(IComponent mycomp, string profilName,int nballfaces, IDesignBody mybody, Frame maframe)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            // Shared by every branch below. Each branch is a separate if, so if one name matched
            // two branches, their candidates would add up and the count test would see the total.
            List<IDesignFace> liste_DesignFacesSmall = new List<IDesignFace>();
            List<IDesignFace> downwardFaces = new List<IDesignFace>();
            double angledeg1 = 0;
            double angledeg2 = 0;
            double angleadeg = 0;
            double angleBdeg = 0;
            string angle1;
            string angle2;

            # region SquareTube  RectangleTube
            // Square and rectangular tube names come from the add-in's settings. The
            // non-short-circuit | evaluates both comparisons but gives the same result as ||.
            if (profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_squaretube | profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_rectangletube)
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    // Only faces whose geometry type is named Plane are considered; curved faces
                    // are skipped before any counting.
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    downwardFaces.Add(face);
                    double nbe = face.Edges.Count;
                    // A candidate end face here has exactly 16 edges and an area under 0.03 in the
                    // API's area units. & on bools evaluates both tests, and both must hold.
                    if (nbe == 16 & face.Shape.Area < 0.03)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                // Exactly two candidates are needed. With none, one, or more than two, both angles
                // are set to 0.
                if (liste_DesignFacesSmall.Count == 2)
                {
                    // A plane's normal is the same at every point, so evaluating at parameter
                    // (0,0) gives the plane's normal wherever that point lies.
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    // AngleBetween's result is treated as radians, converted to degrees and
                    // measured from 90, so a normal square to DirY gives 0. For example, 1.0472
                    // (60 degrees) gives |60 - 90| = 30, and 2.0944 (120 degrees) also gives 30. A
                    // NaN result is taken as 90.
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion RectangleTube
            #region RoundTube
            // Round tube end faces are the planar faces with exactly 2 edges and an area under
            // 0.03. The angle steps match those of the tube branch above.
            if (profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_roundtube)
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    double nbe = face.Edges.Count;
                    if (nbe == 2 & face.Shape.Area < 0.03)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2)
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion RoundTube
            #region TTube
            // T profile end faces are planar faces with exactly 10 edges and an area under 0.03.
            if (profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_T)
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    double nbe = face.Edges.Count;
                    if (nbe == 10 & face.Shape.Area < 0.03)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2)
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion    TTube
            #region HEA HEB IPE
            // These three names are literal strings, not settings. End faces are planar faces with
            // exactly 16 edges, with no area limit.
            if (profilName == "HEA" | profilName == "HEB" | profilName == "IPE")
            {
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    double nbe = face.Edges.Count;
                    if (nbe == 16)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2) 
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion HEA HEB IPE
            #region UPN
            // UPN end faces are planar faces with exactly 12 edges, with no area limit.
            if (profilName == "UPN")
            {
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    double nbe = face.Edges.Count;
                    if (nbe == 12)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2)
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion UPN
            #region IPN
            // IPN end faces are planar faces with exactly 20 edges, with no area limit.
            if (profilName == "IPN")
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    downwardFaces.Add(face);
                    double nbe = face.Edges.Count;
                    if (nbe == 20)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2)
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion IPN
            #region Lineaire

            // For the settings' L profile name, a planar face with either 7 or 9 edges counts,
            // with no area limit.
            if (profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_L) 
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    downwardFaces.Add(face);
                    double nbe = face.Edges.Count;
                    if (nbe == 7 | nbe ==9)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2) 
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }

                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            
            #endregion Lineaire
            #region LinearRectangle
            // The rectangular L name uses the same 7-or-9-edge test as the L branch.
            if (profilName == SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_Lrectangle)
            {
                Dictionary<IDesignFace, double> d = new Dictionary<IDesignFace, double>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                    d.Add(face, face.Shape.Area); //all bodies faces area
                    downwardFaces.Add(face);
                    double nbe = face.Edges.Count;
                    if (nbe == 7 | nbe == 9)
                    {
                        liste_DesignFacesSmall.Add(face);
                    }
                }
                if (liste_DesignFacesSmall.Count == 2) 
                {
                    SurfaceEvaluation a = liste_DesignFacesSmall[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                    SurfaceEvaluation b = liste_DesignFacesSmall[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child
                    angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                    if (double.IsNaN(angledeg1))
                    {
                        angleadeg = 90;
                    }
                    else
                    {
                        angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));
                    }
                    angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                    if (double.IsNaN(angledeg2))
                    {
                        angleBdeg = 90;
                    }
                    else
                    {
                        angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI)) - 90);
                    }
                    
                }
                else
                {
                    angleadeg = 0;
                    angleBdeg = 0;
                }
            }
            #endregion LinearRectangle

            // Angles are rounded to whole degrees with halves going to even, so 88.5 gives "88"
            // and 89.5 gives "90".
            angle1 = Math.Round(angleadeg).ToString();
            angle2 = Math.Round(angleBdeg).ToString();

            // Angle1 and Angle2 follow the same update-or-create pattern as Longueur.
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle1"))
            {
                mycomp.Content.Master.CustomProperties["Angle1"].Value = angle1;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle1", angle1);
            }
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle2"))
            {
                mycomp.Content.Master.CustomProperties["Angle2"].Value = angle2;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle2", angle2);
            }
        }
        /// <summary>
        /// Computes the same two angles as Angle but has no profile switch. The candidates are the
        /// planar faces adjacent to maxface, and exactly two are needed; otherwise both angles are
        /// 0.
        /// </summary>
        static void AngleAll(IComponent mycomp, string bb0, string bb1, int nballfaces, IDesignBody mybody, Frame maframe, IDesignFace maxface, IDesignEdge maxedge)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            List<IDesignFace> downwardFaces = new List<IDesignFace>();

            double angledeg1 = 0;
            double angledeg2 = 0;
            string angle1 = null;
            string angle2 = null;

            double angleadeg = 0;
            double angleBdeg = 0;

            ICollection<IDesignFace> are = maxface.AdjacentFaces;
            foreach (IDesignFace item in are)
            {
                // A face counts as planar when its geometry's ToString equals the full Plane type
                // name. This is a different test from the type-name check in Angle.
                if (item.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                downwardFaces.Add(item);
            }

            if (downwardFaces.Count == 2)
            {
                SurfaceEvaluation a = downwardFaces[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction A = a.Normal.UnitVector.Direction; //normale depuis parent vers child
                SurfaceEvaluation b = downwardFaces[1].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction B = b.Normal.UnitVector.Direction; //normale depuis parent vers child

                // Same conversion as in Angle: radians to degrees, then the distance from 90, and
                // 90 when AngleBetween returns NaN. For example, 0.7854 (45 degrees) gives 45.
                angledeg1 = AddInHelper.AngleBetween(maframe.DirY, A);
                if (double.IsNaN(angledeg1)){
                    angleadeg = 90;}
                else {
                    angleadeg = Math.Abs(((180 * angledeg1 / (Math.PI)) - 90));}
                angledeg2 = AddInHelper.AngleBetween(maframe.DirY, B);
                if (double.IsNaN(angledeg2)) {
                    angleBdeg=90;}
                else {
                    angleBdeg = Math.Abs((180 * angledeg2 / (Math.PI) - 90));}
            }
            else
            {
                angleadeg = 0;
                angleBdeg = 0;
            }

            // Rounded to whole degrees, halves to even, then written to Angle1 and Angle2.
            // Existing values are overwritten and missing properties are created.
            angle1 = Math.Round(angleadeg).ToString();
            angle2 = Math.Round(angleBdeg).ToString();

            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle1"))
            {
                mycomp.Content.Master.CustomProperties["Angle1"].Value = angle1;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle1", angle1);
            }
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle2"))
            {
                mycomp.Content.Master.CustomProperties["Angle2"].Value = angle2;
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle2", angle2);
            }
        }

    }
}
