/*
 * Holds one profile detail line: name, component, per-bar and total length, quantity and large
 * images, all measures kept as strings.
 */
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    public class ProfilTypeDetails
    {
        public int CompID { get; set; }

        public string ProfilName { get; set; }

        public IComponent CompSpaceClaim { get; set; }

        public string Length { get; set; }

        public string TotalLength { get; set; }

        public Image Image3DLarge { get; set; }

        public Image ImageUnfoldLarge { get; set; }

        public string Qty { get; set; }
    }
}
