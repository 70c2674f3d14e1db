// Stand-in for the host's helper library for add-ins (SpaceClaim.AddInLibrary), written from the
// add-in's call sites: a small working replacement that reads the window's selection.
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.AddInLibrary
{
    public static class SpaceClaimExtensions
    {
        /// <summary>The shapes of the selected curves and edges.</summary>
        public static ICollection<ITrimmedCurve> GetAllSelectedITrimmedCurves(this Window window) =>
            window.ActiveContext.Selection.OfType<IHasTrimmedCurve>().Select(c => c.Shape).ToList();

        /// <summary>The selected faces.</summary>
        public static ICollection<IDesignFace> GetAllSelectedIDesignFaces(this Window window) =>
            window.ActiveContext.GetSelection<IDesignFace>();
    }
}
