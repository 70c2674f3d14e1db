/*
 * A mutable record with no logic that holds one part: its SpaceClaim component, an unfolded part
 * and an anchor face, small and large preview images, and costing figures. Only CompID, Ep and
 * NbPlis are numeric; every other measure and cost is a string, so the code that fills or reads it
 * must parse and format.
 */
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    public class Comp
    {
        public int CompID { get; set; }

        public IComponent CompSpaceClaim { get; set; }

        /// <summary>
        /// Unfold and AnchorFace are set independently of CompSpaceClaim; nothing here keeps the
        /// three consistent.
        /// </summary>
        public IPart Unfold { get; set; }

        public IDesignFace AnchorFace { get; set; }
        
        public Image Image3DSmall { get; set; }

        public Image ImageUnfoldSmall { get; set; }

        public Image Image3DLarge { get; set; }

        public Image ImageUnfoldLarge { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Qty is text, unlike CompID, so arithmetic needs a parse first.
        /// </summary>
        public string Qty { get; set; }

        public string Material { get; set; }

        public string Table { get; set; }

        public double Ep { get; set; }

        public string Classification { get; set; }

        public double NbPlis { get; set; }

        public string Masse { get; set; }

        public string Length { get; set; }

        public string Angle1 { get; set; }

        public string Angle2 { get; set; }

        public string Format { get; set; }

        public string Perimeter { get; set; }

        public string NbDecoupe { get; set; }

        public string CuttingTime { get; set; }

        public string CostCutting { get; set; }

        public string CostMaterial { get; set; }

        public string CostBend { get; set; }

        public string CostSheetFormat { get; set; }

        public string Area { get; set; }

        public string Volume { get; set; }

        public string MaxAreaSheet { get; set; }

        public string ProfilType { get; set; }

        public string ProfilName { get; set; }

        public string NbBarre { get; set; }

        public string MaxFaceBoxArea { get; set; }

    }
}
