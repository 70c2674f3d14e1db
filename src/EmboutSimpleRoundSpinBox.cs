/*
 * Creates a spin-box command for the edge round radius, found again by name, starting at 5 within
 * 1 to 40. Value must only be used after Initialize has created the command.
 */
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
	internal static class EmboutSimpleRoundSpinBox
	{
		private const string commandName = Plugin.InternalName + ".EmboutSimpleRound";

		public static void Initialize()
		{
			Command command = Command.Create( commandName );
			command.ControlState = SpinBoxState.Create(5.0, 1.0, 40.0);
		}

		public static Command Command
		{
			get
			{
				return Command.GetCommand( commandName );
			}
		}

		/// <summary>
		/// The getter casts to int, which truncates any fraction; the setter keeps the current
		/// minimum and maximum.
		/// </summary>
		public static int Value
		{
			get
			{
				SpinBoxState state = ( SpinBoxState )Command.ControlState;
				return ( int )state.Value;
			}
			set
			{
				SpinBoxState state = ( SpinBoxState )Command.ControlState;
				Command.ControlState = SpinBoxState.Create( value, state.MinimumValue, state.MaximumValue );
			}
		}
	}
}
