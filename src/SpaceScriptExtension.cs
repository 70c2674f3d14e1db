/*
 * The script extension classes that CreateTableQtyCapsule, DeleteCustomPropertiesCapsule and
 * GoussetCapsule import with "using static", and the ScriptingExtensions namespace that the
 * structure capsules import. None of these files calls a member of them.
 */
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Static extension methods for the script API (none are used yet).
    /// </summary>
    public static class SpaceScriptExtension
    {
    }

    /// <summary>
    /// Static query extension methods for the script API (none are used yet).
    /// </summary>
    public static class SpaceScriptQueryExtension
    {
    }
}

namespace SpaceClaim.Api.V22.Examples.ScriptingExtensions
{
}
