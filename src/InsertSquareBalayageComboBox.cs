using SpaceClaim.Api.V22.Examples.Properties;



namespace SpaceClaim.Api.V22.Examples
{
    static class InsertSquareBalayageComboBox
    {
        #region Static Fields
        //The items inside the combo box
        private const string commandName = "Weldments_v25r1.InsertSquareBalayageType";
        private static readonly string[] items = new string[]
        {
            Resources.BalayagePasOK,
            Resources.BalayageOK,
        };

        #endregion

        #region Initialize
        /// <summary>
        /// This is called once to create the channel
        /// </summary>
        public static void Initialize()
        {
            

            //Creates the command
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);

            //Creates the combobox
            command.ControlState = ComboBoxState.CreateFixed(items, 0);

           

        }
        #endregion



        #region Command
        /// <summary>
        ///Gets the command
        /// </summary>
        public static Command Command
        {
            get
            {
                return SpaceClaim.Api.V22.Command.GetCommand(SpaceClaim.Api.V22.Examples.InsertSquareBalayageComboBox.commandName);
            }
        }
        #endregion
    }
}
