/*
 * Checks that the test host loads the add-in fully wired. Every command capsule registers a
 * command, every ribbon button names a registered command, and every capsule subclass has a
 * button. It also checks the registered property displays, a size combo box filled from its
 * catalogue file, and a licence-checked command that starts disabled.
 */
using System.Linq;
using System.Xml.Linq;
using SpaceClaim.Api.V22;
using Xunit;

namespace Weldments.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheHostLoadsTheAddInWithACommandPerCapsuleAndTheRibbon()
        {
            var program = Host.Program;
            // The capsule array is a private instance field, so it is read by reflection. The
            // count in the next assertion equals its length only when every capsule's name
            // resolves to a command.
            var capsules = (System.Array)program.AddIn.GetType().GetField("capsules", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(program.AddIn);
            Assert.Equal(capsules.Length, capsules.Cast<SpaceClaim.Api.V22.Extensibility.CommandCapsule>().Count(c => Command.GetCommand(c.Name) != null));

            var buttons = XElement.Parse(program.RibbonXml).Descendants("button").Select(b => (string)b.Attribute("command")).ToList();
            Assert.All(buttons, b => Assert.NotNull(Command.GetCommand(b)));
            // every command capsule, the ones joined up since included, has its button
            var commands = capsules.Cast<SpaceClaim.Api.V22.Extensibility.CommandCapsule>().Where(c => c.GetType() != typeof(SpaceClaim.Api.V22.Extensibility.CommandCapsule)).Select(c => c.Name);
            Assert.Empty(commands.Except(buttons));
            Assert.Contains("Weldments_v25r1.InsertCorniereRectangleProfil", buttons);
            Assert.Equal(7, Application.PropertyDisplays.Count);

            // the size combo boxes list their catalogue, shipped beside the add-in
            var sizes = ((ComboBoxState)Command.GetCommand("Weldments_v25r1.InsertSquareDrawType").ControlState).Items;
            string catalogue = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "profils", "profil_square.txt");
            Assert.Equal(System.IO.File.ReadAllLines(catalogue).Skip(1), sizes);

            // a licence-checked command stays disabled: the licence stand-in refuses
            var insert = Command.GetCommand("Weldments_v25r1.InsertSquareDraw");
            insert.Update();
            Assert.False(insert.IsEnabled);
        }
    }
}
