/*
 * Hands a script file to the host's script engine, the same engine the capsules use for their
 * one-line commands (ScriptEnvironment.GetOrCreate(false)). The callers build the path; the engine
 * reads and runs the file and reports its own errors. This class stands in the global namespace,
 * where the callers look for it.
 */
#region Using directives

using SpaceClaim.Api.V22.Unsupported;

#endregion

/// <summary>
/// Runs script files in the host's script engine.
/// </summary>
public static class PythonRunner
{
    #region Run

    /// <summary>
    /// Runs the script file at <paramref name="path"/>.
    /// </summary>
    /// <param name="path">The path of the script file</param>
    public static void RunPythonFile(string path)
    {
        ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
        environment.RunScript(path);
    }

    #endregion
}
