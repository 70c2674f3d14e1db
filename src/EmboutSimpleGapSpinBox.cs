/*
 * Creates a spin-box command for the inset gap, found again by name, starting at 2 within 1 to 20.
 * Value must only be used after Initialize has created the command.
 */
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
	internal static class EmboutSimpleGapSpinBox
	{
		private const string commandName = Plugin.InternalName + ".EmboutSimpleGap";

		public static void Initialize()
		{
			Command command = Command.Create( commandName );
            //spacing
			command.ControlState = SpinBoxState.Create(2.0, 1.0, 20.0);
		}

		public static Command Command
		{
			get
			{
				return Command.GetCommand( commandName );
			}
		}

		/// <summary>
		/// The getter casts the state to int, which truncates any fraction; the setter rebuilds the
		/// state with the new value and keeps the existing limits.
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
