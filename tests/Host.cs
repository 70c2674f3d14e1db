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

        /// <summary>Points the library folder setting at a new folder holding the files (path in it, text); disposing puts it back.</summary>
        public static IDisposable Library(params (string file, string text)[] files)
        {
            var settings = Settings;
            string old = (string)settings["folderPerso"];
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "weldments-library-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var (file, text) in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, file)));
                File.WriteAllText(Path.Combine(dir, file), text);
            }
            settings["folderPerso"] = dir;
            return new Undo(() => { settings["folderPerso"] = old; Directory.Delete(dir, true); });
        }

        public static System.Configuration.ApplicationSettingsBase Settings =>
            (System.Configuration.ApplicationSettingsBase)Type.GetType("SpaceClaim.Api.V22.Examples.Properties.Settings, Weldments_v25r1").GetProperty("Default").GetValue(null);

        public sealed class Undo : IDisposable
        {
            readonly Action action;
            public Undo(Action action) { this.action = action; }
            public void Dispose() => action();
        }
    }

    /// <summary>A STEP file (ISO 10303-21, in millimetres) whose edges are lines and circle arcs of the XY plane, as a user's CAD program writes a section.</summary>
    public sealed class StepFile
    {
        readonly List<string> data = new List<string>();

        string Add(string entity)
        {
            data.Add($"#{data.Count + 1}={entity};");
            return "#" + data.Count;
        }

        string Point(double x, double y) => Add(FormattableString.Invariant($"CARTESIAN_POINT('',({x},{y},0.))"));
        string Vertex(double x, double y) => Add($"VERTEX_POINT('',{Point(x, y)})");

        /// <summary>The lines from each point to the next, the last back to the first.</summary>
        public StepFile Polygon(params double[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
            {
                int j = (i + 2) % xy.Length;
                string line = Add(FormattableString.Invariant($"LINE('',{Point(xy[i], xy[i + 1])},{Add($"VECTOR('',{Add(FormattableString.Invariant($"DIRECTION('',({xy[j] - xy[i]},{xy[j + 1] - xy[i + 1]},0.))"))},1.)")})"));
                Add($"EDGE_CURVE('',{Vertex(xy[i], xy[i + 1])},{Vertex(xy[j], xy[j + 1])},{line},.T.)");
            }
            return this;
        }

        /// <summary>The arc of the circle from one angle to another (degrees), counterclockwise or not; the whole circle where they are equal.</summary>
        public StepFile Arc(double cx, double cy, double r, double from, double to, bool counterclockwise = true)
        {
            string circle = Add(FormattableString.Invariant($"CIRCLE('',{Add($"AXIS2_PLACEMENT_3D('',{Point(cx, cy)},{Add("DIRECTION('',(0.,0.,1.))")},{Add("DIRECTION('',(1.,0.,0.))")})")},{r})"));
            string start = Vertex(cx + r * Math.Cos(from * Math.PI / 180), cy + r * Math.Sin(from * Math.PI / 180));
            string end = from == to ? start : Vertex(cx + r * Math.Cos(to * Math.PI / 180), cy + r * Math.Sin(to * Math.PI / 180));
            Add($"EDGE_CURVE('',{start},{end},{circle},{(counterclockwise ? ".T." : ".F.")})");
            return this;
        }

        public override string ToString() => "ISO-10303-21;\nHEADER;\nFILE_SCHEMA(('AUTOMOTIVE_DESIGN'));\nENDSEC;\nDATA;\n" + string.Join("\n", data)
            + $"\n#{data.Count + 1}=(LENGTH_UNIT()NAMED_UNIT(*)SI_UNIT(.MILLI.,.METRE.));\nENDSEC;\nEND-ISO-10303-21;\n";
    }
}
