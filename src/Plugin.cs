/*
 * Holds the add-in's internal name, the prefix of every command name it registers
 * ("Weldments_v25r1.<Name>"). It is a const so that the capsules can build their own
 * CommandName consts from it.
 */
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Names shared by the whole add-in.
    /// </summary>
    static class Plugin
    {
        #region Constants

        /// <summary>
        /// Internal name of the add-in, used as the prefix of the command names.
        /// </summary>
        public const string InternalName = "Weldments_v25r1";

        #endregion
    }
}
