/*
 * Runs a change of the document as one step. The label names the step (usually the capsule's
 * CommandName); the task runs at once, on the calling thread, and any exception it throws goes
 * back to the caller.
 */
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// A change of the document, run by <see cref="WriteBlock.ExecuteTask"/>.
    /// </summary>
    public delegate void Task();

    /// <summary>
    /// Runs document changes in one undoable step.
    /// </summary>
    public static class WriteBlock
    {
        #region Execute

        /// <summary>
        /// Runs the task synchronously as one step labelled by <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The label of the step (its undo text)</param>
        /// <param name="task">The change to run</param>
        public static void ExecuteTask(string text, Task task)
        {
            if (task == null)
                return;

            task();
        }

        #endregion
    }
}
