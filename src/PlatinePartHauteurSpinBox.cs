/*
 * Creates a spin-box command named PlatinePartHauteur, found again by name, starting at 20 within
 * 5 to 30. Value must only be used after Initialize has created the command.
 */
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
	internal static class PlatinePartHauteurSpinBox
	{
		private const string commandName = Plugin.InternalName + ".PlatinePartHauteur";

		public static void Initialize()
		{
			Command command = Command.Create( commandName );
			command.ControlState = SpinBoxState.Create( 20.0, 5.0, 30.0 );
		}

		public static Command Command
		{
			get
			{
				return Command.GetCommand( commandName );
			}
		}

		/// <summary>
		/// The getter casts to int, which truncates any fraction; the setter replaces the value and
		/// keeps the current minimum and maximum.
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
