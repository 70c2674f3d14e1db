/*
 * Holds one tube part for costing: component, name, quantity, material, Ep, Masse, length, two
 * angles, large images and cutting cost. Ep is the only double; every other measure is a string.
 */
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    public class Tube
    {

        public int CompID { get; set; }

        public IComponent CompSpaceClaim { get; set; }

        public string Name { get; set; }

        public string Qty { get; set; }

        public string Material { get; set; }

        public double Ep { get; set; }

        public string Masse { get; set; }

        public string Length { get; set; }

        public string Angle1 { get; set; }

        public string Angle2 { get; set; }

        public Image Image3DLarge { get; set; }

        public Image ImageUnfoldLarge { get; set; }

        public string CostCutting { get; set; }

    }
}
