/*
 * Names the design bodies of the active document's main part after the steel section they match.
 * Each body's largest face decides the path. A cylindrical face leads to the outer diameter and
 * wall thickness, measured from parallel cylinders, being looked up in RoundTubeSizes. A planar
 * face leads to a bounding box, a wall distance and two tangent-chain face counts being matched
 * against the list that BuildSectionSizes returns. The first match goes to a rename helper chosen
 * by section family and then to Angle, a planar body with no match goes to RenameOther and
 * AngleAll, and the window selection is changed per body while faces are counted and cleared at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Examples
{
    partial class NomenclaturePartWeldmentC_IdentificationCapsule : CommandCapsule
    {
         // diamètre extérieur et épaisseur des tubes ronds, dans l'ordre de recherche
         private static readonly double[,] RoundTubeSizes =
         {
             { 20, 2 }, { 21.3, 2 }, { 21.3, 2.3 }, { 21.3, 3.2 },
             { 26.9, 2.3 }, { 26.9, 2.6 }, { 26.9, 3.2 },
             { 33.7, 2 }, { 33.7, 2.6 }, { 33.7, 3.2 }, { 33.7, 4 },
             { 42.4, 2.6 }, { 42.4, 3.2 }, { 42.4, 4 },
             { 48.3, 2 }, { 48.3, 2.6 }, { 48.3, 2.9 }, { 48.3, 3.2 }, { 48.3, 4 }, { 48.3, 5 },
             { 60.3, 2.9 }, { 60.3, 3.2 }, { 60.3, 4 }, { 60.3, 5 },
             { 76.1, 2.9 }, { 76.1, 3.2 }, { 76.1, 4 }, { 76.1, 5 },
             { 88.9, 2 }, { 88.9, 3.2 }, { 88.9, 4 }, { 88.9, 5 }, { 88.9, 6.3 },
             { 101.6, 3.6 }, { 101.6, 5 }, { 101.6, 6.3 }, { 101.6, 8 }, { 101.6, 10 },
             { 114.3, 3.6 }, { 114.3, 5 }, { 114.3, 6.3 }, { 114.3, 8 }, { 114.3, 10.3 },
             { 139.7, 4 }, { 139.7, 5 }, { 139.7, 6.3 }, { 139.7, 8 }, { 139.7, 10 }, { 139.7, 12.5 },
             { 168.3, 4.5 }, { 168.3, 5 }
         };

         /// <summary>
         /// Chooses which rename helper RenameSection calls for a matched size: Beam goes to
         /// RenameHI, TBar to RenameT, Corner to RenameCorniere, and Tube falls to the default
         /// Rename.
         /// </summary>
         private enum SectionFamily
         {
             Tube,
             Beam,
             TBar,
             Corner
         }

         /// <summary>
         /// Tells MatchesSection how the two tangent-chain face counts measured on a planar body
         /// are checked once the dimensions already agree.
         /// </summary>
         private enum ChainRule
         {
             /// <summary>
             /// The counts are not checked; the dimensions alone decide the match.
             /// </summary>
             None,
             /// <summary>
             /// Both counts must equal MaxFaceChain and TrimFaceChain.
             /// </summary>
             Exact,
             /// <summary>
             /// The largest-face chain must equal MaxFaceChain and the nearest-parallel-face chain
             /// must be at least TrimFaceChain, so a measured 9 passes a TrimFaceChain of 7.
             /// </summary>
             AtLeast
         }

         /// <summary>
         /// One row of the search table for planar-faced sections; the rows built by
         /// BuildSectionSizes are tested in list order and the first one MatchesSection accepts is
         /// used.
         /// </summary>
         private sealed class SectionSize
         {
             public SectionFamily Family;
             /// <summary>
             /// Section label handed to the rename helper; for tubes, T-bars and corners it comes
             /// from the application settings.
             /// </summary>
             public string Name;
             /// <summary>
             /// Compared with the middle bounding-box dimension in millimetres, so for unequal
             /// shapes it holds the larger cross-section dimension.
             /// </summary>
             public double Width;
             /// <summary>
             /// Compared with the smallest bounding-box dimension in millimetres.
             /// </summary>
             public double Height;
             /// <summary>
             /// Compared with the distance from the largest face to the nearest parallel planar
             /// face, rounded to 0.1 mm.
             /// </summary>
             public double Thickness;
             /// <summary>
             /// When true, Width and Height are matched after rounding to 0.1 mm instead of whole
             /// millimetres, so a measured 20.4 matches a width of 20 only when this is false.
             /// </summary>
             public bool RoundToTenth;
             public ChainRule Rule;
             /// <summary>
             /// Expected face count of the tangent chain that starts at the body's largest face.
             /// </summary>
             public int MaxFaceChain;
             /// <summary>
             /// Expected face count of the tangent chain that starts at the nearest planar face
             /// parallel to the largest face.
             /// </summary>
             public int TrimFaceChain;
         }

         /// <summary>
         /// Appends one SectionSize per consecutive triple of values (width, height, thickness),
         /// all sharing the given family, name, chain rule, counts and rounding flag; the loop
         /// stops when fewer than three values remain, so seven values add two rows and the last
         /// value is dropped.
         /// </summary>
         private static void AddSections(List<SectionSize> sizes, SectionFamily family, string name, ChainRule rule, int maxFaceChain, int trimFaceChain, bool roundToTenth, params double[] values)
         {
             for (int i = 0; i + 2 < values.Length; i += 3)
             {
                 sizes.Add(new SectionSize
                 {
                     Family = family,
                     Name = name,
                     Width = values[i],
                     Height = values[i + 1],
                     Thickness = values[i + 2],
                     RoundToTenth = roundToTenth,
                     Rule = rule,
                     MaxFaceChain = maxFaceChain,
                     TrimFaceChain = trimFaceChain
                 });
             }
         }

         //----------------------------------------
         // table des profilés, dans l'ordre de recherche
         //----------------------------------------
         private static List<SectionSize> BuildSectionSizes()
         {
             // Tube, T-bar and corner names are read from the application settings on each call,
             // so a changed setting shows up in the next run; beam and channel names are fixed
             // strings.
             var settings = SpaceClaim.Api.V22.Examples.Properties.Settings.Default;
             string square = settings.profilname_squaretube;
             string rectangle = settings.profilname_rectangletube;
             // List order is search order: square tubes, then rectangular tubes, beams, channels,
             // T-bars and corners, and the first matching row wins, so a row inserted earlier can
             // take matches from later rows with the same dimensions.
             var sizes = new List<SectionSize>();

             // tubes carrés
             AddSections(sizes, SectionFamily.Tube, square, ChainRule.Exact, 8, 8, true,
                 20, 20, 2, 20, 20, 2.6, 22, 22, 2.3, 25, 25, 2);
             // These square sizes are matched at whole-millimetre rounding, unlike the four
             // smallest ones above, and like them require exactly 8 faces in both tangent chains.
             AddSections(sizes, SectionFamily.Tube, square, ChainRule.Exact, 8, 8, false,
                 28, 28, 2.5, 30, 30, 1.5, 30, 30, 2, 30, 30, 2.6, 30, 30, 3.2, 35, 35, 2.5,
                 40, 40, 2, 40, 40, 2.5, 40, 40, 2.6, 40, 40, 3, 40, 40, 3.2, 40, 40, 4,
                 45, 45, 2.5, 45, 45, 4,
                 50, 50, 2, 50, 50, 3, 50, 50, 3.2, 50, 50, 4, 50, 50, 5,
                 60, 60, 3, 60, 60, 3.2, 60, 60, 4, 60, 60, 5, 60, 60, 6,
                 70, 70, 2, 70, 70, 3, 70, 70, 3.2, 70, 70, 3.6, 70, 70, 4, 70, 70, 5, 70, 70, 6,
                 80, 80, 2, 80, 80, 3, 80, 80, 3.2, 80, 80, 3.6, 80, 80, 4, 80, 80, 5, 80, 80, 6, 80, 80, 8,
                 90, 90, 3, 90, 90, 3.2, 90, 90, 4, 90, 90, 5, 90, 90, 6, 90, 90, 6.3, 90, 90, 8,
                 100, 100, 3, 100, 100, 3.2, 100, 100, 4, 100, 100, 5, 100, 100, 6, 100, 100, 6.3, 100, 100, 8, 100, 100, 10,
                 110, 110, 4, 110, 110, 5,
                 120, 120, 3, 120, 120, 3.2, 120, 120, 4, 120, 120, 5, 120, 120, 6, 120, 120, 6.3, 120, 120, 8, 120, 120, 10,
                 125, 125, 4, 125, 125, 5, 125, 125, 6,
                 140, 140, 4, 140, 140, 5, 140, 140, 6, 140, 140, 8, 140, 140, 10,
                 150, 150, 4, 150, 150, 5, 150, 150, 6, 150, 150, 6.3, 150, 150, 8, 150, 150, 10,
                 160, 160, 5, 160, 160, 6, 160, 160, 8, 160, 160, 10,
                 180, 180, 5, 180, 180, 6, 180, 180, 8, 180, 180, 10, 180, 180, 12.5,
                 200, 200, 5, 200, 200, 6, 200, 200, 8, 200, 200, 10, 200, 200, 12.5,
                 220, 220, 6, 220, 220, 8, 220, 220, 10,
                 250, 250, 6, 250, 250, 8, 250, 250, 10, 250, 250, 12,
                 300, 300, 7.1, 300, 300, 10,
                 350, 350, 8, 350, 350, 10,
                 400, 400, 10);

             // tubes rectangulaires
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 35, 20, 2.5);
             // This single 50×20 size carries a fixed label instead of the rectangle name from the
             // settings.
             AddSections(sizes, SectionFamily.Tube, "Tube rectangle", ChainRule.None, 0, 0, false,
                 50, 20, 2);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 50, 25, 2.5, 50, 30, 2.6, 50, 30, 3, 50, 30, 3.2);
             // Only some rectangular sizes, such as this one, also require both tangent chains to
             // have exactly 8 faces; the rest match on dimensions alone.
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.Exact, 8, 8, false,
                 50, 30, 4);
             // Aluminium sizes reuse the settings name with " ALU" appended.
             AddSections(sizes, SectionFamily.Tube, rectangle + " ALU", ChainRule.None, 0, 0, false,
                 60, 20, 1.2);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 60, 30, 2, 60, 30, 3);
             AddSections(sizes, SectionFamily.Tube, rectangle + " ALU", ChainRule.None, 0, 0, false,
                 60, 40, 1.2);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 60, 40, 3.2);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.Exact, 8, 8, false,
                 60, 40, 5);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 70, 35, 3, 70, 40, 3.2, 70, 40, 4, 70, 40, 5);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.Exact, 8, 8, false,
                 80, 40, 3, 80, 40, 3.2, 80, 40, 4, 80, 40, 5, 80, 40, 6, 80, 40, 6.5,
                 80, 50, 3, 80, 50, 4, 80, 60, 5);
             AddSections(sizes, SectionFamily.Tube, rectangle, ChainRule.None, 0, 0, false,
                 90, 50, 3, 90, 50, 3.2, 90, 50, 3.6, 90, 50, 4, 90, 50, 5,
                 100, 40, 3,
                 100, 50, 3, 100, 50, 3.2, 100, 50, 3.6, 100, 50, 4, 100, 50, 5,
                 100, 60, 3, 100, 60, 3.2, 100, 60, 3.6, 100, 60, 4, 100, 60, 5, 100, 60, 6.3,
                 120, 60, 3, 120, 60, 3.2, 120, 60, 3.6, 120, 60, 4, 120, 60, 5, 120, 60, 6.3, 120, 60, 8,
                 120, 80, 3.2, 120, 80, 4, 120, 80, 5, 120, 80, 6.3, 120, 80, 8, 120, 80, 10,
                 140, 40, 3, 140, 40, 3.2, 140, 60, 3,
                 140, 80, 4, 140, 80, 5, 140, 80, 6.3, 140, 80, 8, 140, 80, 10,
                 150, 50, 3, 150, 50, 4, 150, 80, 4,
                 150, 100, 3, 150, 100, 4, 150, 100, 5, 150, 100, 8, 150, 100, 10,
                 160, 80, 3.2, 160, 80, 4, 160, 80, 5, 160, 80, 6.3, 160, 80, 8, 160, 80, 10,
                 180, 80, 4,
                 180, 100, 3.6, 180, 100, 5, 180, 100, 8, 180, 100, 10,
                 200, 100, 3, 200, 100, 5, 200, 100, 6.3, 200, 100, 8, 200, 100, 10, 200, 100, 4,
                 200, 120, 4, 200, 120, 5, 200, 120, 6.3, 200, 120, 8, 200, 120, 10,
                 250, 100, 5, 300, 100, 4);

             // poutrelles HEA
             AddSections(sizes, SectionFamily.Beam, "HEA", ChainRule.None, 0, 0, false,
                 100, 90, 8, 100, 96, 8, 120, 110, 8, 120, 114, 8, 140, 130, 8.5, 140, 133, 8.5,
                 160, 150, 9, 160, 152, 9, 180, 170, 9.5, 180, 171, 9.5, 180, 174, 9.5,
                 200, 190, 10, 220, 210, 11, 240, 230, 12, 260, 250, 12.5, 280, 270, 13, 300, 290, 14);

             // poutrelles HEB
             AddSections(sizes, SectionFamily.Beam, "HEB", ChainRule.Exact, 1, 5, false,
                 100, 100, 10, 120, 120, 11, 140, 140, 12, 160, 160, 13, 180, 180, 14, 200, 200, 15,
                 220, 220, 16, 240, 240, 17, 260, 260, 17.5, 280, 280, 18, 300, 300, 19);

             // fers U UPN
             AddSections(sizes, SectionFamily.Beam, "UPN", ChainRule.Exact, 1, 9, false,
                 60, 30, 6, 80, 45, 6, 100, 50, 6, 120, 55, 7, 140, 60, 6.7, 140, 60, 7,
                 160, 65, 7.5, 180, 65, 8, 200, 75, 8.2, 200, 75, 8.5, 220, 80, 8.7, 220, 80, 9,
                 240, 85, 9.5, 260, 90, 10, 280, 95, 10, 300, 100, 10, 320, 100, 14, 350, 100, 14,
                 400, 110, 14);

             // fers U UPE
             AddSections(sizes, SectionFamily.Beam, "UPE", ChainRule.Exact, 1, 5, false,
                 80, 50, 4, 100, 55, 4.5, 120, 60, 5, 140, 65, 5, 160, 70, 5.5, 180, 75, 5.5,
                 200, 80, 6, 220, 85, 6.5, 240, 90, 7, 270, 95, 7.5, 300, 100, 9.5, 330, 105, 11,
                 360, 110, 12, 400, 115, 13.5);

             // poutrelles IPE
             AddSections(sizes, SectionFamily.Beam, "IPE", ChainRule.None, 0, 0, false,
                 80, 46, 3.8, 100, 55, 4.1, 120, 64, 4.4, 140, 73, 4.7, 160, 82, 5, 180, 91, 5.3,
                 200, 100, 5.6, 220, 110, 5.9, 240, 120, 6.2, 270, 135, 6.6, 300, 150, 7.1);

             // poutrelles IPN
             AddSections(sizes, SectionFamily.Beam, "IPN", ChainRule.None, 0, 0, false,
                 100, 50, 4.5, 120, 58, 5.1, 140, 66, 5.7, 160, 74, 6.3, 180, 82, 6.9, 200, 90, 7.5,
                 220, 98, 8.1, 240, 106, 8.7, 260, 113, 9.4, 260, 119, 9.4, 280, 119, 10.1, 300, 125, 10.8);

             // fers T
             AddSections(sizes, SectionFamily.TBar, settings.profilname_T, ChainRule.Exact, 1, 3, false,
                 20, 20, 3, 25, 25, 3.5, 30, 30, 4, 35, 35, 4.5, 40, 40, 5, 45, 45, 5,
                 50, 50, 6, 60, 60, 7, 70, 70, 8, 80, 80, 9, 100, 100, 11);

             // cornières à ailes inégales
             string cornerUnequal = settings.profilname_Lrectangle;
             // Corners use AtLeast: the largest face must stand alone in its tangent chain, while
             // the nearest parallel face's chain needs at least 7 faces, or 5 for the sizes added
             // in separate calls.
             AddSections(sizes, SectionFamily.Corner, cornerUnequal, ChainRule.AtLeast, 1, 7, false,
                 30, 20, 3, 30, 20, 4, 40, 20, 4, 40, 25, 4, 45, 30, 5, 50, 30, 4, 50, 30, 5, 50, 40, 5,
                 60, 30, 5, 60, 30, 6, 60, 40, 5, 60, 40, 6, 60, 50, 6, 60, 50, 8,
                 65, 50, 5, 65, 50, 6, 65, 50, 8, 70, 50, 6, 70, 50, 7, 75, 50, 6, 75, 50, 8,
                 80, 40, 6, 80, 40, 8, 80, 60, 6, 80, 60, 7, 80, 60, 8,
                 90, 60, 8, 90, 65, 6, 90, 65, 8, 90, 75, 8, 90, 75, 10, 90, 75, 13,
                 100, 50, 6, 100, 50, 8, 100, 50, 10, 100, 65, 7);
             // The 100×65×8 size alone needs only 5 faces in the second chain, which is why the
             // unequal-leg list is split around it.
             AddSections(sizes, SectionFamily.Corner, cornerUnequal, ChainRule.AtLeast, 1, 5, false,
                 100, 65, 8);
             AddSections(sizes, SectionFamily.Corner, cornerUnequal, ChainRule.AtLeast, 1, 7, false,
                 100, 65, 10, 100, 75, 8, 100, 75, 10, 100, 75, 12, 100, 90, 10, 100, 90, 13);

             // cornières à ailes égales
             string corner = settings.profilname_L;
             // Equal-leg corners switch between a minimum of 7 and of 5 for the second chain from
             // size to size, and each switch starts a new call.
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 7, false,
                 20, 20, 3, 25, 25, 3, 25, 25, 4);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 5, false,
                 30, 30, 3);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 7, false,
                 30, 30, 4, 35, 35, 4, 35, 35, 5);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 5, false,
                 40, 40, 3);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 7, false,
                 40, 40, 4, 40, 40, 5);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 5, false,
                 45, 45, 4);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 7, false,
                 45, 45, 5);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 5, false,
                 50, 50, 4, 50, 50, 5);
             AddSections(sizes, SectionFamily.Corner, corner, ChainRule.AtLeast, 1, 7, false,
                 50, 50, 6, 50, 50, 7, 50, 50, 8, 50, 50, 9,
                 55, 55, 4, 55, 55, 5, 55, 55, 6, 55, 55, 8,
                 60, 60, 3, 60, 60, 3.2, 60, 60, 4, 60, 60, 5, 60, 60, 6, 60, 60, 7, 60, 60, 8, 60, 60, 10,
                 65, 65, 6, 65, 65, 8, 70, 70, 6, 70, 70, 7,
                 80, 80, 6, 80, 80, 8, 80, 80, 10,
                 90, 90, 7, 90, 90, 8, 90, 90, 9, 90, 90, 10,
                 100, 100, 8, 100, 100, 10, 100, 100, 12);

             // Built anew on each call; NomenclaturePartWeldmentC calls it once per run, before
             // looping over the bodies.
             return sizes;
         }

         /// <summary>
         /// Decides whether a measured planar body fits one row. Width and height are rounded to
         /// whole millimetres, or to 0.1 mm when RoundToTenth is set, and thickness is always
         /// rounded to 0.1 mm. All three must equal the row exactly before Rule checks the chain
         /// counts. Example: 80.02, 39.98 and 4.01 with counts 8 and 8 round to 80, 40 and 4.0 and
         /// match the Exact rectangular row 80×40×4.
         /// </summary>
         private static bool MatchesSection(SectionSize size, double width, double height, double thickness, int maxFaceChain, int trimFaceChain)
         {
             double roundedWidth = size.RoundToTenth ? Math.Round(width, 1) : Math.Round(width);
             double roundedHeight = size.RoundToTenth ? Math.Round(height, 1) : Math.Round(height);
             // Any dimension that rounds to another value rejects the row at once, before the
             // chain counts are looked at; a thickness of 3.94 rounds to 3.9 and fails a 4 mm row.
             if (roundedWidth != size.Width || roundedHeight != size.Height || Math.Round(thickness, 1) != size.Thickness)
                 return false;

             switch (size.Rule)
             {
                 case ChainRule.Exact:
                     return maxFaceChain == size.MaxFaceChain && trimFaceChain == size.TrimFaceChain;
                 case ChainRule.AtLeast:
                     return maxFaceChain == size.MaxFaceChain && trimFaceChain >= size.TrimFaceChain;
                 default:
                     return true;
             }
         }

         /// <summary>
         /// Passes a matched row to the rename helper for its family together with the measured
         /// strings; beams receive only the middle dimension and the length, while tubes, T-bars
         /// and corners also get the smallest dimension and the wall distance.
         /// </summary>
         private static void RenameSection(SectionSize size, IComponent component, string corp_UN, string corp_DEUX, string corp_TROIS, string corp_SEPT, IDesignBody body)
         {
             switch (size.Family)
             {
                 case SectionFamily.Beam:
                     RenameHI(component, size.Name, corp_UN, corp_SEPT, body);
                     break;
                 case SectionFamily.TBar:
                     RenameT(component, size.Name, corp_UN, corp_DEUX, corp_TROIS, corp_SEPT, body);
                     break;
                 case SectionFamily.Corner:
                     RenameCorniere(component, size.Name, corp_UN, corp_DEUX, corp_TROIS, corp_SEPT, body);
                     break;
                 default:
                     Rename(component, size.Name, corp_UN, corp_DEUX, corp_TROIS, corp_SEPT, body);
                     break;
             }
         }

         //----------------------------------------
         // identification des tubes, corniers et I
         //----------------------------------------
         private static void NomenclaturePartWeldmentC()
         {            
             // All work goes through the active window: its document, its selection, and the
             // script environment used for face counting.
             var window = Window.ActiveWindow;
             
             if (window == null)
                return;

             var mainPart = Window.ActiveWindow.Document.MainPart;
                                         
             Document doc = Window.ActiveWindow.Document;
             // Bodies of plain DesignBody type are processed only when their master sits on the
             // layer named "tube", so that layer is created with the colour from the settings when
             // the document lacks it.
             var tubeLayer = doc.GetLayer("tube");
             System.Drawing.Color couleurCorniere = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_colorText;
             if (tubeLayer == null)
             {             
               tubeLayer = Layer.Create(doc, "tube", couleurCorniere);
             }

            
             if (window == null) 
                return;

             var components = mainPart.GetDescendants<IComponent>();
             
             // Every design body under the main part, including those in nested components, is
             // examined in turn.
             var bodies = mainPart.GetDescendants<IDesignBody>();
             
             // Reused for every body: cleared at the start of each pass, then holding just that
             // body, which becomes the window selection and later the single selection for face
             // counting.
             List<IDocObject> mySelection1 = new List<IDocObject>(); 

             // The section table is built once here and shared by all bodies.
             List<SectionSize> sectionSizes = BuildSectionSizes();
                 
             foreach (var body in bodies)
             {
                 // The owning component is what the rename helpers receive for this body.
                 var component = body.GetAncestor<IComponent>();

                 mySelection1.Clear();
                 var parto = body.GetAncestor<IPart>();

                 // Bodies are filtered by the name of their runtime type: those of type
                 // DesignBodyGeneral are skipped when their part's master is a workpiece.
                 if (body.GetType().Name == "DesignBodyGeneral")
                 {
                     if (parto.Master.Type == PartType.Workpiece)
                     {
                         continue;
                     }
                 }

                 // Those of type DesignBody are skipped unless their master's layer is named
                 // "tube"; bodies of any other type pass both checks.
                 if (body.GetType().Name == "DesignBody")
                 {
                     parto = body.GetAncestor<IPart>();
                     if (body.Master.Layer.Name != "tube")
                     {
                         continue;
                     }
                 }

                 var faces = body.Faces;
                 int number_faces = faces.Count;

                  List<IDocObject> mySelection2 = new List<IDocObject>();
                 
                 double aire_reference = 0;        
                 IDesignFace max_face = null;
                   
                                     
                 // Keeps the face with the strictly greatest area, so on equal areas the first one
                 // found stays; its surface type decides which branch below handles the body.
                 foreach (var face in faces)
                 {
                     
                     double aire_buff = face.Shape.Area;
                     if (aire_buff > aire_reference)
 	                 {
                         aire_reference = aire_buff;
                         max_face = face;
                     }
                 }        
                                     
                 // Stored so the largest face can later be made the single selection when its
                 // tangent chain is counted.
                 mySelection2.Add(max_face);
                 

                 // Surfaces are recognised by comparing the full type name from ToString; a
                 // procedural or conical largest face ends the pass for this body without
                 // renaming.
                 if (max_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
                 {
                   continue;
                 }

                 // Condition pour les tubes coniques
                 if (max_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
                 {
                   continue;
                 }

                 // Measured values are kept as strings, the form the rename helpers take: corp_UN
                 // is the middle dimension, corp_DEUX the smallest, corp_TROIS the wall distance,
                 // corp_SEPT the length, and corp_QUATRE and corp_CINQ the two chain counts.
                 string corp_UN;            
                 string corp_DEUX;
                 string corp_TROIS;
                 string corp_QUATRE;
                 string corp_CINQ;
                 string corp_SIX;
                 string corp_SEPT;
                 
                 
                 
                 // For round tubes, triage_N1 is the largest parallel cylinder diameter, triage_N2
                 // the next one and tole half their difference, all in millimetres.
                 double triage_N1;
                 double triage_N2;
                 double tole;

                 
                 corp_UN="";
                 corp_DEUX="";
                 corp_TROIS="";
                 corp_QUATRE="";
                 corp_CINQ="";
                 corp_SIX="";
                 corp_SEPT="";
                 
                 triage_N1 = 0;
                 triage_N2 = 0;
                 tole = 0;
 
                 // The body becomes the window selection; the script commands below start from a
                 // selection set from this list.
                 mySelection1.Add(body);
                 window.ActiveContext.Selection = mySelection1;

                 
                
                                     
                 var edges = body.Edges;
                 double tube_length_reference = 0;
                 IDesignEdge max_edge = null;
                   
                                     
                 // The longest edge later gives the second axis of the frame for planar bodies;
                 // only a strictly greater length replaces it, so the first of equal edges is
                 // kept.
                 foreach (var edge in edges)
                 {
                     double tube_length_buff = edge.Shape.Length;
                     if (tube_length_buff > tube_length_reference)
 	                 {                                
                         tube_length_reference = tube_length_buff;
                         max_edge = edge;
                     }
                 }          

                 if(max_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                 {
                     List<double> diameter_list = new List<double>();

                     // Only cylinders whose axis is parallel to the largest one count, so a
                     // cylinder at an angle stays out of the list; radii are in metres and are
                     // doubled and scaled to millimetres.
                     foreach (var face in faces)
                     {
                         if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                         {
                              Line axe1 = face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Axis;
                              Line axe2 = max_face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Axis;
                              if (axe1.Direction.IsParallel(axe2.Direction))
                              {
                                  diameter_list.Add(face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Radius * 2 * 1000 );
                              }
                          }
                     }          
                       
                     // Sorted descending, so the first two entries are the outer diameter and the
                     // next smaller one, taken as the bore.
                     diameter_list.Sort();
                     diameter_list.Reverse();
                   
                     if (diameter_list.Count >= 2)
                     {

                          triage_N1 =  diameter_list[0];    
                          triage_N2 =  diameter_list[1];             
                   
                          // Wall thickness from the two diameters: 48.3 and 41.9 give (48.3 −
                          // 41.9) / 2 = 3.2.
                          tole = (triage_N1-triage_N2)/2;  
                     }
                     
                     // With fewer than two parallel cylinders no wall can be measured, so the body
                     // is left unnamed.
                     if (diameter_list.Count < 2)
                     {
                       continue;
                     }
       
                    // The bounding box is taken in a frame whose first axis is the cylinder axis,
                    // so one of its sides follows the tube's length.
                    Direction direction_axe = max_face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Axis.Direction;

                     Direction direction_perpendiculaire = direction_axe.ArbitraryPerpendicular;
                     Frame frameo = Frame.Create(Point.Origin, direction_axe, direction_perpendiculaire);
                     Matrix matrix = Matrix.CreateMapping(frameo);
                     Box boundingboxo = body.Shape.GetBoundingBox(matrix.Inverse, true);

	
	
                     List<double> axes_diametres = new List<double>();
                     // Sizes are converted to millimetres and sorted ascending; the largest,
                     // rounded to a whole millimetre, is kept as the length string.
                     axes_diametres.Add(boundingboxo.Size.X * 1000);
                     axes_diametres.Add(boundingboxo.Size.Y * 1000);
                    axes_diametres.Add(boundingboxo.Size.Z * 1000);
 
	                 axes_diametres.Sort();
	   
                     corp_SEPT = (Math.Round(axes_diametres[2])).ToString();

#region Identification des tubes
// ---------------------
// identification des tubes
// ---------------------

                     bool tubeFound = false;
                     // RoundTubeSizes rows are searched in order, and the first row whose outer
                     // diameter and thickness both equal the measured values rounded to 0.1 mm
                     // wins; 48.3 and 3.2 match the row {48.3, 3.2}.
                     for (int i = 0; i < RoundTubeSizes.GetLength(0); i++)
                     {
                         if (Math.Round(triage_N1, 1) == RoundTubeSizes[i, 0] & Math.Round(tole, 1) == RoundTubeSizes[i, 1])
                         {
                             String profilname = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.profilname_roundtube;

                             // The unrounded measurements go to RenameRond with the length string,
                             // and Angle receives the axis-aligned frame built above.
                             RenameRond(component, profilname, triage_N1, tole, corp_SEPT, body);
                             Angle(component, profilname, number_faces, body, frameo);
                             tubeFound = true;
                             break;
                         }
                     }

                     // A cylindrical body with no table match leaves this block; since the branch
                     // below runs only for a planar largest face, such a body is left unrenamed.
                     if (tubeFound)
                     {
                         continue;
                     }

#endregion //Identification des tubes
	             }                      
                 //----------------------
                 // Partie concernant les PLATES
                 //----------------------   
	             if(max_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
	             {

                        // Récupération du plan sur lequel la pièce ressort. 
                        // ---------------------
                        Direction direction100 = Direction.DirX;
                        // Both defaults are replaced below, from the largest face's normal and the
                        // longest edge.
                        Direction direction110 = Direction.DirY;
                        

                         if (max_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                         {
                             // The normal is read at parameter (0, 0) of the plane, and a plane's
                             // normal is the same everywhere, so this is the direction
                             // perpendicular to the largest face.
                             SurfaceEvaluation face_info = max_face.Shape.Geometry.Evaluate(PointUV.Create(0,0));
                             Point face_Center = face_info.Point;
                             direction100 = face_info.Normal.UnitVector.Direction;
                             // A straight longest edge supplies the second frame axis, so the
                             // bounding box follows the profile's length; any other edge shape
                             // falls back to an arbitrary perpendicular of the normal.
                             if (max_edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                             {
                                direction110 = max_edge.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;

                             }
                             if (max_edge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                             {
                                direction110 = direction100.ArbitraryPerpendicular;

                             }
                        }
                        
                        // Fin récupération du plan sur lequel la pièce ressort. 
                         
                        Frame frame = Frame.Create(Point.Origin, direction100, direction110);
                        // Measured in the frame built from the face normal and the edge direction,
                        // so for a straight profile the three box sides are the two cross-section
                        // dimensions and the length.
                        Matrix matrix0 = Matrix.CreateMapping(frame);
                        Box boundingBox = body.Shape.GetBoundingBox(matrix0.Inverse, true);
                        
                        List<double> axis_lenght = new List<double>();
                        List <IDesignFace> faces2 = new List<IDesignFace>();
                        
                        // Sizes are rounded to 0.01 mm and sorted ascending, so index 0 is the
                        // smaller cross-section dimension, index 1 the larger and index 2 the
                        // length; an 80×40 tube 1.2 m long gives 40, 80 and 1200.
                        axis_lenght.Add(Math.Round(boundingBox.Size.X * 1000, 2));
                        axis_lenght.Add(Math.Round(boundingBox.Size.Y * 1000, 2));
                        axis_lenght.Add(Math.Round(boundingBox.Size.Z * 1000, 2));
                 
	                    axis_lenght.Sort(); 

                        // Starts at positive infinity so the first parallel face found at a
                        // positive distance is always taken.
                        double aire_base = double.PositiveInfinity;
                        
                        
                        List<double> button = new List<double>();
                        List<IDocObject> meuhh = new List<IDocObject>(); 



                        IDesignFace trim_face_const = null;
                        
                         
                        // Looks among planar faces parallel to the largest face for the one
                        // closest to it, skipping a distance of zero as for the largest face
                        // itself; for a rectangular tube this is the inner wall, so the distance
                        // is the wall thickness.
                        foreach (var face in faces)
                        {
                            if (face.Shape.Geometry.GetType().Name != "Plane")
                                continue;


                            SurfaceEvaluation face_info2 = face.Shape.Geometry.Evaluate(PointUV.Create(0,0));
                            if (face_info2.Normal.UnitVector.Direction.IsParallel(direction100))
                            {
                                double aire_buff = face.Shape.GetClosestSeparation(max_face.Shape).Distance;
                                if (aire_buff > 0)
 	                            {
                                    if (aire_buff < aire_base)
                                    {
                                        aire_base =  aire_buff;
                                        // Each new minimum is appended in millimetres, so after
                                        // sorting the first entry is the smallest distance, the
                                        // one at which trim_face_const was taken.
                                        button.Add(aire_buff*1000);
                                        trim_face_const = face;

                                    }
                                } 
                            }
                        }
                        
                        meuhh.Add(trim_face_const);                                                                                        
                        button.Sort();
                         
                        double aire_toute = button.Count > 0 ? button[0] : 0;

                        // Comptage AIRES par sélction
                        // ----------------
                        window.ActiveContext.SingleSelection = mySelection1[0]; 

                        // Face counts come from the script engine: each command turns the current
                        // single selection into faces, makes the result the active selection, and
                        // its size is then read back.
                        var script1 = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);
                        // Selects the maximum-area faces of the whole body.
                        bool executed1 = script1.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");
                        double count31o = window.ActiveContext.Selection.Count();
                        window.ActiveContext.SingleSelection = mySelection2[0];
                        // With the largest face as single selection, selects its tangent chain;
                        // for a square tube whose outer corners are four rounded faces, this is
                        // four flat sides and four corner faces, 8 in all, the count the tube rows
                        // require.
                        bool executed2 = script1.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double count32o = window.ActiveContext.Selection.Count();
                        window.ActiveContext.SingleSelection = meuhh[0];
                        // Same count starting from the nearest parallel face, on the other side of
                        // the measured wall.
                        bool executed3 = script1.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double count33o = window.ActiveContext.Selection.Count();
                        double last_relevant_count = 0;
                        
                        // Without a nearest parallel face, the second count is taken as 1.
                        if (trim_face_const != null)
                        {
                            last_relevant_count = count33o;
                        }
                        if (trim_face_const == null)
                        {
                            last_relevant_count = 1;
                        }
                        // Fin Comptage AIRES par sélction
                        // ----------------

                        ///////////////////////////
                        // Geometric Info
                        corp_UN = axis_lenght[1].ToString();
                        corp_DEUX = axis_lenght[0].ToString(); 
                        corp_TROIS = aire_toute.ToString();
                        corp_SEPT = axis_lenght[2].ToString();
                        ///////////////////////////
                        // Topological Info
                        corp_QUATRE = count32o.ToString();
                        corp_CINQ = last_relevant_count.ToString();
                        ///////////////////////////

#region Identification des profilés
                        double largeur = double.Parse(corp_UN);
                        // The strings are parsed back with the same current culture that formatted
                        // them, giving the numbers the table is matched against.
                        double hauteur = double.Parse(corp_DEUX);
                        double epaisseur = double.Parse(corp_TROIS);
                        int chaine_max = int.Parse(corp_QUATRE);
                        int chaine_trim = int.Parse(corp_CINQ);

                        // FirstOrDefault returns the first matching row in table order, or null;
                        // the chain counts separate rows with equal dimensions, such as the square
                        // tube 100×100×10 (8 and 8) and the HEB 100×100×10 (1 and 5).
                        SectionSize section = sectionSizes.FirstOrDefault(s => MatchesSection(s, largeur, hauteur, epaisseur, chaine_max, chaine_trim));
                        if (section != null)
                        {
                            RenameSection(section, component, corp_UN, corp_DEUX, corp_TROIS, corp_SEPT, body);
                            // Angle receives the frame built from the face normal and the edge
                            // direction.
                            Angle(component, section.Name, number_faces, body, frame);
                            continue;
                        }
#endregion //Identification des profilés

                        // A planar body with no matching row is named from its length alone, and
                        // AngleAll gets the measured dimensions, the largest face and the longest
                        // edge.
                        RenameOther(component, corp_SEPT);
                        AngleAll(component, corp_UN, corp_DEUX, number_faces, body, frame, max_face, max_edge);
                 }
             }
             // ---------------------
               window.ActiveContext.Selection = null; 
         }
    }
}
