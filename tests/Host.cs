using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Weldments.Tests
{
    /// <summary>The add-in, loaded once the way the host program loads it; each test gets a new document.</summary>
    public static class Host
    {
        static HostProgram program;

        public static HostProgram Program
        {
            get
            {
                if (program == null)
                {
                    program = new HostProgram(TextWriter.Null);
                    program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Weldments_v25r1.dll"));
                }
                return program;
            }
        }

        /// <summary>A new document in a new active window.</summary>
        public static Window NewWindow()
        {
            _ = Program;
            return Window.Create(Document.Create());
        }

        public static Part MainPart => Window.ActiveWindow.Document.MainPart;

        public static DesignCurve Line(double x1, double y1, double z1, double x2, double y2, double z2) =>
            DesignCurve.Create(MainPart, CurveSegment.Create(Point.Create(x1, y1, z1), Point.Create(x2, y2, z2)));

        public static void Select(params IDocObject[] objects) => Window.ActiveWindow.ActiveContext.Selection = objects;

        public static void Set(string command, string text)
        {
            var c = Command.GetCommand(command);
            if (c.ControlState is ComboBoxState combo)
            {
                Assert.Contains(text, combo.Items);   // a user can only pick what the combo box lists
                c.ControlState = ComboBoxState.CreateFixed(combo.Items, combo.Items.IndexOf(text));
            }
            c.Text = text;
        }

        /// <summary>Executes a command through the host API (whatever its enabled state); returns the messages it showed.</summary>
        public static List<string> Execute(string command)
        {
            var messages = new List<string>();
            HostProgram.AnsweringDialogs<object>(() => { Command.Execute(command); return null; }, messages.Add);
            return messages;
        }

        public static IComponent[] Components => MainPart.Components.Cast<IComponent>().ToArray();

        /// <summary>A custom property of the component's part, or null.</summary>
        public static string Prop(IComponent c, string name) => c.Content.Master.CustomProperties.TryGetValue(name, out var p) ? p.Value.ToString() : null;

        /// <summary>A text attribute of the object, or null.</summary>
        public static string Tag(IDocObject o, string name) => o.TryGetTextAttribute(name, out string value) ? value : null;
    }
}
