/*
 * A sheet metal form handler. Its preview is a StarProfile on the XY plane, and the form it builds
 * is an extrusion of the chosen profile from the substrate face, made twice as deep as the part's
 * sheet thickness.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class StarFormHandler : SheetMetalFormHandler
    {
        public override SheetMetalFormPreview CreatePreview()
        {
            return new SheetMetalFormPreview("Star Form", new StarProfile(Plane.PlaneXY, 6, 0.004, 0.006));
        }
        public override SheetMetalForm CreateForm(DesignFace substrate, Profile profile)
        {
            SheetMetalAspect smProp = substrate.GetAncestor<Part>().SheetMetal;
            // For example, a sheet thickness of 0.001 gives an extrusion of 0.002.
            return ExtrusionForm.Create(substrate, profile, 2 * smProp.Thickness);
        }
    }
}
