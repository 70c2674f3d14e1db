// Stand-in for the CAD host program: it loads the add-in as the host does (Connect, Initialize,
// GetCustomUI), lists the ribbon, opens a window on a new document, then takes plain user actions
// from its standard input, one a line. It does the host's part and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Forms = System.Windows.Forms;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Application = SpaceClaim.Api.V22.Application;

namespace SpaceClaim.Host
{
    public class HostProgram
    {
        const string Usage = @"actions, one a line (lengths in mm):
  line x1 y1 z1 x2 y2 z2          draw a line
  arc cx cy cz sx sy sz ex ey ez   draw an arc about Z from s to e
  select [id[@x,y,z] ...]          select objects by their number in the tree (none: clear), clicked at x,y,z
  select2 [id ...]                 secondary selection
  set <command> <value>            type into a combo, spin or text box, or tick a check box (true/false)
  click <command>                  click a ribbon or tool guide button
  pick <id>                        click on an object while a tool is active
  props                            the registered properties of the selection
  handlers                         what the selection handlers offer for the selection
  options [box=value ...] [save]   show the options page, typing the values into its boxes (save: press OK)
  save <path>                      save the document (File > Save): its curves and datum planes
  tree | ribbon | tool | help | quit";

        readonly TextWriter output;
        readonly List<object> ids = new List<object>();
        readonly ConditionalWeakTable<object, object> known = new ConditionalWeakTable<object, object>();

        public HostProgram(TextWriter output) { this.output = output; }

        public object AddIn { get; private set; }
        public string RibbonXml { get; private set; }
        public Window Window { get; private set; }
        public List<string> Messages { get; } = new List<string>();

        public static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Weldments_v25r1.dll");
            var host = new HostProgram(Console.Out);
            host.Start(path);
            host.PrintRibbon();
            host.PrintTree();
            host.Run(Console.In);
            return 0;
        }

        /// <summary>Loads the add-in, connects and initializes it, reads its ribbon and opens a window on a new document.</summary>
        public void Start(string addInPath)
        {
            Assembly assembly = Assembly.LoadFrom(addInPath);
            Type type = assembly.GetTypes().First(t => typeof(IExtensibility).IsAssignableFrom(t) && !t.IsAbstract);
            AddIn = Activator.CreateInstance(type);
            if (!((IExtensibility)AddIn).Connect())
                throw new InvalidOperationException("The add-in refused to connect.");
            ((ICommandExtensibility)AddIn).Initialize();
            RibbonXml = ((IRibbonExtensibility)AddIn).GetCustomUI();
            Window = Window.Create(Document.Create());
            // The host refreshes command states as its interface updates. Here they are refreshed
            // only by this call, by PrintRibbon, and by the Update run on each command before a
            // click or a listing.
            Application.UpdateCommands();
        }

        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                output.WriteLine("> " + line);
                if (line == "quit")
                    break;
                try
                {
                    Do(line);
                }
                catch (Exception e)
                {
                    output.WriteLine("error: " + (System.Environment.GetEnvironmentVariable("HOST_TRACE") != null ? e.ToString() : (e.InnerException ?? e).Message));
                }
            }
        }

        /// <summary>Does one user action.</summary>
        public void Do(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Length > w[0].Length ? line.Substring(w[0].Length).Trim() : "";
            var ctx = Window.ActiveWindow.ActiveContext;
            switch (w[0])
            {
                case "line":
                    Report(DesignCurve.Create(Window.ActiveWindow.Document.MainPart, CurveSegment.Create(Pt(w, 1), Pt(w, 4))));
                    break;
                case "arc":
                    Report(DesignCurve.Create(Window.ActiveWindow.Document.MainPart, CurveSegment.CreateArc(Pt(w, 1), Pt(w, 4), Pt(w, 7), Direction.DirZ)));
                    break;
                case "select":
                    ctx.Selection = w.Skip(1).Select(id => Get(id.Split('@')[0])).ToList();
                    foreach (string id in w.Skip(1))   // where the user clicks it: given as id@x,y,z, else a point on it
                        ctx.SetSelectionPoint(Get(id.Split('@')[0]), id.Contains("@") ? Pt(id.Split('@', ','), 1) : PointOn(Get(id.Split('@')[0])));
                    output.WriteLine("selected: " + string.Join(", ", ctx.Selection.Select(Describe)));
                    break;
                case "select2":
                    ctx.SecondarySelection = w.Skip(1).Select(Get).ToList();
                    output.WriteLine("secondary: " + string.Join(", ", ctx.SecondarySelection.Select(Describe)));
                    break;
                case "set":
                    Set(w[1], rest.Substring(w[1].Length).Trim());
                    break;
                case "click":
                    Click(w[1]);
                    break;
                case "pick":
                    Pick(Get(w[1]));
                    break;
                case "props":
                    foreach (var o in ctx.Selection)
                        foreach (var d in Application.PropertyDisplays)
                            output.WriteLine($"{Describe(o)} {d.Category}/{d.Name} = {WithDialogs(() => d.GetValue(o)) ?? "-"}");
                    break;
                case "handlers":
                    PrintHandlers();
                    break;
                case "options":
                    ShowOptions(w.Skip(1).Where(x => x.Contains("=")).Select(x => x.Split(new[] { '=' }, 2)).ToDictionary(x => x[0], x => x[1]), w.Last() == "save");
                    break;
                case "save":
                    Window.ActiveWindow.Document.Save(rest);
                    output.WriteLine("saved: " + rest);
                    break;
                case "tree":
                    PrintTree();
                    break;
                case "ribbon":
                    PrintRibbon();
                    break;
                case "tool":
                    PrintTool();
                    break;
                case "help":
                    output.WriteLine(Usage);
                    break;
                default:
                    output.WriteLine("unknown action; " + Usage);
                    break;
            }
        }

        static Point Pt(string[] w, int i) =>
            Point.Create(double.Parse(w[i], CultureInfo.InvariantCulture) / 1000, double.Parse(w[i + 1], CultureInfo.InvariantCulture) / 1000, double.Parse(w[i + 2], CultureInfo.InvariantCulture) / 1000);

        void Report(IDocObject o) => output.WriteLine("drawn: " + Describe(o));

        IDocObject Get(string id)
        {
            int n = int.Parse(id.TrimStart('#'));
            if (n < 1 || n > ids.Count)
                throw new ArgumentException("no object #" + n + " (print the tree for the numbers)");
            return (IDocObject)ids[n - 1];
        }

        int Id(object o)
        {
            if (!known.TryGetValue(o, out object id))
            {
                ids.Add(o);
                id = ids.Count;
                known.Add(o, id);
            }
            return (int)id;
        }

        string Describe(IDocObject o)
        {
            string name = o is IComponent c ? c.Name : o is IPart p ? p.Name : o is IDesignBody b ? b.Name : "";
            return $"#{Id(o)} {o.GetType().Name} {name}".TrimEnd();
        }

        #region Commands and tools

        void Set(string name, string value)
        {
            Command c = Command.GetCommand(name) ?? throw new ArgumentException("no command " + name);
            switch (c.ControlState)
            {
                case ComboBoxState combo:
                    int i = combo.Items.IndexOf(value);
                    if (i < 0)
                        throw new ArgumentException($"{name}: not an item: {value} (items: {string.Join(", ", combo.Items)})");
                    c.ControlState = ComboBoxState.CreateFixed(combo.Items, i);
                    c.Text = value;
                    break;
                case SpinBoxState spin:
                    c.ControlState = SpinBoxState.Create(double.Parse(value, CultureInfo.InvariantCulture), spin.MinimumValue, spin.MaximumValue);
                    c.Text = ((SpinBoxState)c.ControlState).Value.ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    if (value == "true" || value == "false")
                        c.IsChecked = value == "true";
                    else
                        c.Text = value;
                    break;
            }
            output.WriteLine($"{name} = {c.Text}{(c.IsChecked ? " (checked)" : "")}");
        }

        /// <summary>Clicks a button as the host's ribbon does: only when its update leaves it enabled.</summary>
        public void Click(string name)
        {
            Command c = Command.GetCommand(name) ?? throw new ArgumentException("no command " + name);
            c.Update();
            if (!c.IsEnabled)
            {
                output.WriteLine($"{name} is disabled");
                return;
            }
            WithDialogs<object>(() => { c.Execute(); return null; });
            output.WriteLine($"{name} done");
            PrintTool();
        }

        void Pick(IDocObject target)
        {
            Tool tool = Window.ActiveWindow.ActiveTool ?? throw new InvalidOperationException("no tool is active");
            // The click lands on the centre of the object's box, so on a curve it can miss the
            // curve, while a real click is always on the object. For example, a half circle of
            // radius r from (r,0) to (-r,0) through (0,r) has its box centre at (0, r/2), which is
            // off the arc.
            Point at = PointOn(target);
            WithDialogs<object>(() => { tool.Click(target, at); return null; });
            output.WriteLine("picked " + Describe(target));
        }

        /// <summary>The point a user clicks on an object: the middle of its box, on the face for a face.</summary>
        static Point PointOn(IDocObject target)
        {
            Box box = target is IHasTrimmedCurve hc ? hc.Shape.GetBoundingBox(Matrix.Identity)
                : target is IHasTrimmedSurface hs ? hs.Shape.GetBoundingBox(Matrix.Identity)
                : target is IDesignBody db ? db.Shape.GetBoundingBox(Matrix.Identity) : default(Box);
            return target is IHasTrimmedSurface s ? s.Shape.ProjectPoint(box.Center).Point : box.Center;
        }

        void PrintTool()
        {
            Tool tool = Window.ActiveWindow.ActiveTool;
            if (tool == null)
                return;
            output.WriteLine($"tool: {tool.GetType().Name} \"{tool.StatusText}\"");
            foreach (Command c in tool.ToolGuideLayout?.Commands ?? new Command[0])
            {
                if (c == null)
                {
                    output.WriteLine("  guide: (missing command)");
                    continue;
                }
                c.Update();
                output.WriteLine($"  guide: {c.Name} \"{c.Text}\" {(c.IsEnabled ? "enabled" : "disabled")}");
            }
            if (!string.IsNullOrEmpty(tool.OptionsXml))
                foreach (var e in XElement.Parse(tool.OptionsXml).Descendants().Where(e => e.Attribute("command") != null))
                    PrintControl("  option", e);
        }

        void PrintControl(string indent, XElement e)
        {
            Command c = Command.GetCommand((string)e.Attribute("command"));
            if (c == null)
            {
                output.WriteLine($"{indent} {e.Name.LocalName} {(string)e.Attribute("command")}: (missing)");
                return;
            }
            c.Update();
            string state = c.ControlState is ComboBoxState combo ? $" [{string.Join("|", combo.Items)}]"
                : c.ControlState is SpinBoxState spin ? $" [{spin.MinimumValue}..{spin.MaximumValue}] = {spin.Value}" : "";
            output.WriteLine($"{indent} {e.Name.LocalName} {c.Name} \"{c.Text}\"{state} {(c.IsEnabled ? "enabled" : "disabled")}{(c.IsChecked ? " checked" : "")}");
        }

        public void PrintRibbon()
        {
            Application.UpdateCommands();
            var ui = XElement.Parse(RibbonXml);
            foreach (var tab in ui.Descendants("tab"))
            {
                output.WriteLine($"tab {Caption(tab)}");
                foreach (var group in tab.Elements("group"))
                {
                    output.WriteLine($"  group {Caption(group)}");
                    foreach (var e in group.Elements())
                        PrintControl("   ", e);
                }
            }
        }

        static string Caption(XElement e) => Command.GetCommand((string)e.Attribute("command"))?.Text ?? (string)e.Attribute("command");

        #endregion

        #region Tree

        public void PrintTree()
        {
            Document doc = Window.ActiveWindow.Document;
            output.WriteLine($"document {doc.MainPart.Name}{(doc.Path != "" ? " (" + doc.Path + ")" : "")}");
            foreach (var p in doc.CustomProperties.Values)
                output.WriteLine($"  document property {p.Name} = {p.Value}");
            output.WriteLine("  layers: " + string.Join(", ", doc.Layers.Select(l => $"{l.Name} ({l.Color.Name}{(l.IsVisible ? "" : ", hidden")})")));
            PrintPart(doc.MainPart, "  ");
        }

        void PrintPart(IPart part, string indent)
        {
            output.WriteLine($"{indent}{Describe(part)}");
            foreach (var p in part.Master.CustomProperties.Values)
                output.WriteLine($"{indent}  property {p.Name} = {p.Value}");
            foreach (var o in part.GetChildren<IDocObject>())
            {
                string i2 = indent + "  ";
                switch (o)
                {
                    case IComponent c:
                        output.WriteLine($"{i2}{Describe(c)} placed at {Mm(c.Placement * Point.Origin)}");
                        PrintPart(c.Content, i2 + "  ");
                        break;
                    case IDesignBody b:
                        Body shape = b.Shape;
                        output.WriteLine($"{i2}{Describe(b)} layer {b.Master.Layer?.Name} volume {shape.Volume * 1e9:0.#} mm3, {shape.Faces.Count} faces, box {Size(shape.GetBoundingBox(Matrix.Identity))}{Attributes(b)}{Colour(b.GetColor(null))}");
                        foreach (var f in b.Faces)
                            output.WriteLine($"{i2}  {Describe(f)} {f.Shape.Geometry.GetType().Name} at {Mm(f.Shape.GetBoundingBox(Matrix.Identity).Center)}, {f.Shape.Edges.Count} edges, area {f.Shape.Area * 1e6:0.#} mm2{Attributes(f)}{Colour(f.GetColor(null))}");
                        foreach (var form in b.GetChildren<ISheetMetalForm>())
                            output.WriteLine($"{i2}  {Describe(form)}");
                        break;
                    case ICylindricalBend bend:
                        output.WriteLine($"{i2}{Describe(bend)} inner radius {bend.InnerRadius * 1000:0.##} mm");
                        break;
                    case IDesignCurve c:
                        output.WriteLine($"{i2}{Describe(c)} {c.Shape.Geometry.GetType().Name} {Mm(c.Shape.StartPoint)} -> {Mm(c.Shape.EndPoint)} layer {c.Layer?.Name}{Colour(c.GetColor(null))}");
                        break;
                    case DatumPlane d:
                        output.WriteLine($"{i2}{Describe(d)} {d.Name} origin {Mm(d.Shape.Geometry.Frame.Origin)}");
                        foreach (Table t in d.GetChildren<Table>())
                            PrintTable(t, i2 + "  ");
                        break;
                    case DatumLine d:
                        output.WriteLine($"{i2}{Describe(d)} {d.Name}");
                        break;
                    case ICoordinateSystem cs:
                        output.WriteLine($"{i2}{Describe(cs)} origin {Mm(cs.Frame.Origin)}");
                        break;
                    case Table t:
                        PrintTable(t, i2);
                        break;
                    default:
                        output.WriteLine($"{i2}{Describe(o)}");
                        break;
                }
            }
        }

        void PrintTable(Table t, string indent)
        {
            output.WriteLine($"{indent}{Describe(t)} {t.RowCount}x{t.ColumnCount}");
            for (int r = 0; r < t.RowCount; r++)
                output.WriteLine($"{indent}  | " + string.Join(" | ", Enumerable.Range(0, t.ColumnCount).Select(k => t[r, k])));
        }

        static string Attributes(IDocObject o) =>
            o is Occurrence occ ? Attributes(DocMaster(occ)) : o is DocObject d && d.TextAttributes.Count > 0 ? " [" + string.Join(", ", d.TextAttributes.Select(a => a.Key + "=" + a.Value)) + "]" : "";

        static IDocObject DocMaster(Occurrence o) => o is IDesignBody b ? b.Master : o is IDesignFace f ? (IDocObject)f.Master : null;
        static string Colour(System.Drawing.Color? c) => c == null ? "" : " colour " + c.Value.Name;
        static string Mm(Point p) => $"({p.X * 1000:0.##}, {p.Y * 1000:0.##}, {p.Z * 1000:0.##})";
        static string Size(Box b) => $"{b.Size.X * 1000:0.##} x {b.Size.Y * 1000:0.##} x {b.Size.Z * 1000:0.##}";

        #endregion

        #region Handlers, options and dialogs

        void PrintHandlers()
        {
            foreach (var o in Window.ActiveWindow.ActiveContext.Selection)
                foreach (var h in Application.SelectionHandlers)
                {
                    Type t = h.GetType().BaseType.GetGenericArguments()[0];
                    if (!t.IsInstanceOfType(o))
                        continue;
                    var results = (System.Collections.IEnumerable)h.GetType().GetMethod("CreateSelectionResults").Invoke(h, new object[] { o });
                    foreach (SelectionResult r in results)
                        output.WriteLine($"{Describe(o)}: {r.Text} ({r.Objects.Count})");
                }
        }

        void ShowOptions(Dictionary<string, string> typed, bool save)
        {
            foreach (var page in Application.OptionsPages)
            {
                var control = page.CreateControl();
                page.OnLoad(control);
                output.WriteLine($"options page {page.Command.Text}");
                foreach (var c in Flatten(control).Where(c => typed.ContainsKey(c.Name)))
                    c.Text = typed[c.Name];
                foreach (var c in Flatten(control).Where(c => c is Forms.TextBox || c is Forms.CheckBox || c is Forms.ComboBox))
                    output.WriteLine($"  {c.Name} = {(c is Forms.CheckBox cb ? cb.Checked.ToString() : c.Text)}");
                if (save)
                {
                    page.OnSave(control);
                    output.WriteLine("  saved");
                }
                control.Dispose();
            }
        }

        /// <summary>The control and all the controls inside it.</summary>
        public static IEnumerable<Forms.Control> Flatten(Forms.Control c) => new[] { c }.Concat(c.Controls.Cast<Forms.Control>().SelectMany(Flatten));

        T WithDialogs<T>(Func<T> action) where T : class => AnsweringDialogs(action, text =>
        {
            Messages.Add(text);
            output.WriteLine("message: " + text);
        });

        /// <summary>Runs an action; each modal dialog it opens (a message box) is reported and answered
        /// with its first button, as a user would.</summary>
        public static T AnsweringDialogs<T>(Func<T> action, Action<string> report)
        {
            var timer = new Forms.Timer { Interval = 50 };
            var answered = new HashSet<Forms.Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Forms.Form f in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Modal && f.Visible && f.IsHandleCreated).ToList())
                {
                    if (!answered.Add(f))
                        continue;
                    // the message box of the runtime keeps its text in a field, not in a control
                    var field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = field?.GetValue(f) as string
                        ?? string.Join(" ", Flatten(f).Where(c => c is Forms.Label).Select(c => c.Text));
                    report(text);
                    var button = Flatten(f).OfType<Forms.Button>().FirstOrDefault();
                    // after this tick, so that a dialog the answer opens is answered too
                    f.BeginInvoke(button != null ? new Action(button.PerformClick) : f.Close);
                }
            };
            timer.Start();
            try
            {
                return action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        #endregion
    }
}
