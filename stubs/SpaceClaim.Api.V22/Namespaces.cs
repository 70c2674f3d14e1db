// Stand-in for parts of the CAD host's API that the add-in only names: namespaces its files import
// and types its files alias, with nothing of them used. Each exists so that those lines compile.
namespace SpaceClaim.Api.V22.Display { public class Label { } }
namespace SpaceClaim.Api.V22.Display.Heavyweight { internal static class Names { } }
namespace SpaceClaim.Api.V22.UI { public static class ToolGuide { } }
namespace SpaceClaim.Api.V22.Scripting { internal static class Names { } }
namespace SpaceClaim.Api.V22.Selection { internal static class Names { } }
namespace SpaceClaim.Api.V22.Persistence { internal static class Names { } }
namespace SpaceClaim.Api.V22.Persistence.Catalog { internal static class Names { } }
namespace SpaceClaim.Api.V22.IO { internal static class Names { } }
namespace SpaceClaim.Api.V22.Proximity { internal static class Names { } }
namespace SpaceClaim.Api.V22.MenusAndToolbars { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.Filing { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.Customization { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.TaskAssistant { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.Windows.Forms { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.Layout { internal static class Names { } }
namespace SpaceClaim.Api.V22.Extensibility.Eye { internal static class Names { } }
namespace SpaceClaim.Api.V22.Content { internal static class Names { } }
namespace SpaceClaim.Api.V22.Collaboration { internal static class Names { } }
namespace SpaceClaim.Api.V22.Drawing { internal static class Names { } }
namespace SpaceClaim.Api.V22.Collections { internal static class Names { } }
namespace SpaceClaim.Api.V22.Miscellaneous { internal static class Names { } }
namespace SpaceClaim.Api.V22.LicensingCore { internal static class Names { } }
namespace SpaceClaim.Api.V22.LicensingCore.Examples { internal static class Names { } }
namespace SpaceClaim.Api.V22.Drafting { internal static class Names { } }
namespace SpaceClaim.Api.V22.Sketching { internal static class Names { } }
namespace SpaceClaim.Api.V22.Model.Drawing { internal static class Names { } }
namespace SpaceClaim.Api.V22.Annotations { internal static class Names { } }
namespace SpaceClaim.Api.V22 { public static class SpaceScript { } }
namespace SpaceClaim.Api.V22.Geometry
{
    public class LineSegment { }
    public class Arc { }
    public class Shape { }
}
namespace SpaceClaim.AddInLibrary.UI { internal static class Names { } }
namespace SpaceClaim.AddInLibrary.MagneticList { internal static class Names { } }
namespace ScScripting { internal static class Names { } }
namespace ACLI { internal static class Names { } }
