/*
 * Creates a text command, found again by name, that holds the extrusion thickness starting at "2";
 * the validate step parses this text and scales it by 0.001.
 */
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
	internal static class EmboutSimpleEpTextBox
	{
		private const string commandName = Plugin.InternalName + ".EmboutSimpleEpTextBox";
		private const string commandText = "2";

		public static void Initialize()
		{
			Command command = Command.Create( commandName );
            command.Text = commandText;
		}

		public static Command Command
		{
			get
			{
				return Command.GetCommand( commandName );
			}
		}
	}
}
