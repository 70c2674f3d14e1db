/*
 * Groups bars of one profile under a name and a representative component, with bar count and total
 * length as strings and the member components in a list and a dictionary.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    public class ProfilType
    {
        public int CompID { get; set; }

        public string ProfilName { get; set; }

        public IComponent CompSpaceClaim { get; set; }

        public string NbBarres { get; set; }

        public string TotalLength { get; set; }

        public List<IComponent> ListProfilComp { get; set; }

        /// <summary>
        /// Keys compare by reference, since ProfilType overrides neither Equals nor GetHashCode.
        /// </summary>
        public IDictionary<ProfilType, List<IComponent>> DictProfilComp { get; set; }
        
        public string Length { get; set; }

        public Image Image3DLarge { get; set; }

        public Image ImageUnfoldLarge { get; set; }

        public string Qty { get; set; }

    }
}
