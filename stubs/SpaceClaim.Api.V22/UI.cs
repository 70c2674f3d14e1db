// Stand-in for the CAD host's commands, windows, selection and tools (SpaceClaim.Api.V22), written
// from the add-in's call sites. Commands are kept by name; executing one runs its Executing
// handlers (the add-in's OnExecute) whatever its enabled state, as the host's API does; the host's
// own commands that the add-in executes are recorded in Command.Journal.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22
{
    #region Commands

    public class ExecutionContext
    {
        internal ExecutionContext() { }
    }

    public class CommandTextChangedEventArgs : EventArgs
    {
        internal CommandTextChangedEventArgs(string oldText, string newText) { OldText = oldText; NewText = newText; }
        public string OldText { get; }
        public string NewText { get; }
    }

    public class CommandExecutingEventArgs : EventArgs
    {
        internal CommandExecutingEventArgs(ExecutionContext context, Rectangle rect) { ExecutionContext = context; ButtonRectangle = rect; }
        public ExecutionContext ExecutionContext { get; }
        public Rectangle ButtonRectangle { get; }
    }

    public class Command
    {
        static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
        string text = "";

        /// <summary>The names of the host's own commands, as the add-in executed them.</summary>
        public static List<string> Journal { get; } = new List<string>();

        /// <summary>The host's built-in commands that the add-in runs.</summary>
        static readonly string[] builtIn = { "Select", "Line", "SmtRectangle", "ThreePointRectangle", "SetMode3D", "PullTool", "SmtMove", "SketchCreationRibbonGroup" };

        static Command()
        {
            foreach (string name in builtIn)
            {
                var c = new Command(name) { IsBuiltIn = true, text = name };
                commands[name] = c;
                c.Executing += (s, e) => Journal.Add(name);
            }
        }

        Command(string name) { Name = name; }

        /// <summary>Creates a command. A name that is already taken is refused, as the host does.</summary>
        public static Command Create(string name)
        {
            if (commands.ContainsKey(name))
                throw new ArgumentException("A command with this name already exists: " + name);
            var c = new Command(name);
            commands[name] = c;
            return c;
        }

        /// <summary>
        /// Only the names in builtIn are known as host commands here. Any other host command name
        /// gives null, whereas the host knows all of its own commands.
        /// </summary>
        public static Command GetCommand(string name) => name != null && commands.TryGetValue(name, out var c) ? c : null;
        public static ICollection<Command> AllCommands => commands.Values.ToList();

        /// <summary>Executes the command by name, whatever its enabled state.</summary>
        public static void Execute(string name)
        {
            var c = GetCommand(name);
            if (c == null)
                throw new ArgumentException("No such command: " + name);
            c.Execute();
        }

        public void Execute()
        {
            // The button rectangle is always Rectangle.Empty here, whereas the host passes the
            // screen rectangle of the button that was pressed.
            Executing?.Invoke(this, new CommandExecutingEventArgs(new ExecutionContext(), Rectangle.Empty));
            Application.UpdateCommands();
        }

        /// <summary>Runs the command's update handlers (the host does this before it shows a command).</summary>
        public void Update() => Updating?.Invoke(this, EventArgs.Empty);

        public string Name { get; }
        public bool IsBuiltIn { get; private set; }
        public string Text
        {
            get => text;
            set
            {
                string old = text;
                text = value ?? "";
                if (old != text)
                    TextChanged?.Invoke(this, new CommandTextChangedEventArgs(old, text));
            }
        }
        public string Hint { get; set; }
        public Image Image { get; set; }
        public Image HintImage { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsChecked { get; set; }
        public bool IsVisible { get; set; } = true;
        public string Tag { get; set; }

        ControlState controlState;
        public ControlState ControlState
        {
            get => controlState;
            set
            {
                controlState = value;
                if (value is ComboBoxState cb && cb.SelectedIndex >= 0 && cb.SelectedIndex < cb.Items.Count)
                    Text = cb.Items[cb.SelectedIndex];
            }
        }

        public event EventHandler<CommandTextChangedEventArgs> TextChanged;
        public event EventHandler<CommandExecutingEventArgs> Executing;
        public event EventHandler Updating;

        public override string ToString() => Name;
    }

    public abstract class ControlState { }

    public class ComboBoxState : ControlState
    {
        ComboBoxState(IEnumerable<string> items, int selected) { Items = items.ToList(); SelectedIndex = selected; }
        public static ComboBoxState CreateFixed(IEnumerable<string> items, int selectedIndex) => new ComboBoxState(items, selectedIndex);
        public IList<string> Items { get; }
        public int SelectedIndex { get; }
    }

    public class SpinBoxState : ControlState
    {
        SpinBoxState(double value, double min, double max) { Value = value; MinimumValue = min; MaximumValue = max; }
        public static SpinBoxState Create(double value, double minimumValue, double maximumValue) =>
            new SpinBoxState(Math.Max(minimumValue, Math.Min(maximumValue, value)), minimumValue, maximumValue);
        public double Value { get; }
        public double MinimumValue { get; }
        public double MaximumValue { get; }
    }

    public class TextBoxState : ControlState
    {
        public static TextBoxState Create() => new TextBoxState();
    }

    public class CheckBoxState : ControlState
    {
        public static CheckBoxState Create() => new CheckBoxState();
    }

    public enum InteractionMode { Solid, Sketch, Section, Drawing, Selection }

    public static class Api
    {
        static readonly List<object> kept = new List<object>();
        /// <summary>Keeps an object alive for the session (the host holds customised commands).</summary>
        public static void KeepAlive(object o, bool keep)
        {
            if (keep)
                kept.Add(o);
            else
                kept.Remove(o);
        }
    }

    #endregion

    #region Windows and selection

    public class LengthUnit
    {
        /// <summary>
        /// This stub always formats in millimetres with invariant culture, trimmed to three
        /// decimals (0.0125 m gives "12.5mm"). The host formats in the units and style set for the
        /// document.
        /// </summary>
        public string Format(double meters) => (meters * 1000).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + "mm";
        public bool TryParse(string text, out double meters)
        {
            // This stub accepts only a bare number or a number ending in "mm", read as
            // millimetres. The host parses in the document's length units.
            string t = (text ?? "").Trim();
            if (t.EndsWith("mm"))
                t = t.Substring(0, t.Length - 2);
            bool ok = double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mm);
            meters = mm / 1000;
            return ok;
        }
    }

    public class AreaUnit
    {
        /// <summary>
        /// This stub always formats in square millimetres, whereas the host follows the document's
        /// area units.
        /// </summary>
        public string Format(double squareMeters) => (squareMeters * 1e6).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + "mm²";
    }

    public class Units
    {
        public LengthUnit Length { get; } = new LengthUnit();
        public AreaUnit Area { get; } = new AreaUnit();
    }

    public class InteractionContext
    {
        readonly Window window;
        ICollection<IDocObject> selection = new List<IDocObject>();
        ICollection<IDocObject> secondary = new List<IDocObject>();
        readonly Dictionary<IDocObject, Point> selectionPoints = new Dictionary<IDocObject, Point>();

        internal InteractionContext(Window window) { this.window = window; }

        public ICollection<IDocObject> Selection
        {
            get => selection.Where(o => !o.IsDeleted).ToList();
            set
            {
                selection = value?.ToList() ?? new List<IDocObject>();
                foreach (var k in selectionPoints.Keys.Where(k => !selection.Contains(k)).ToList())
                    selectionPoints.Remove(k);
            }
        }

        public IDocObject SingleSelection
        {
            get { var s = Selection; return s.Count == 1 ? s.First() : null; }
            set => Selection = value == null ? null : new[] { value };
        }

        public ICollection<IDocObject> SecondarySelection
        {
            get => secondary.Where(o => !o.IsDeleted).ToList();
            set => secondary = value?.ToList() ?? new List<IDocObject>();
        }

        /// <summary>The object under the cursor (the host program sets it before a click).</summary>
        public IDocObject Preselection { get; set; }
        public IPart ActivePart => window.Document.MainPart;
        /// <summary>
        /// Both transforms are always the identity here, whereas the host's depend on the active
        /// component's placement in the scene.
        /// </summary>
        public Matrix TransformToContext => Matrix.Identity;
        public Matrix TransformToScene => Matrix.Identity;

        public ICollection<T> GetSelection<T>() where T : class, IDocObject => Selection.OfType<T>().ToList();

        /// <summary>Where the user clicked each object when selecting it.</summary>
        public Point? GetSelectionPoint(IDocObject o) => selectionPoints.TryGetValue(o, out var p) ? p : (Point?)null;
        public void SetSelectionPoint(IDocObject o, Point p) => selectionPoints[o] = p;
    }

    public class Window
    {
        static readonly List<Window> windows = new List<Window>();
        static Window active;
        Tool tool;

        Window(Document doc)
        {
            Document = doc;
            ActiveContext = new InteractionContext(this);
        }

        /// <summary>Opens a window on a document and makes it active.</summary>
        public static Window Create(Document doc)
        {
            var w = new Window(doc);
            windows.Add(w);
            active = w;
            return w;
        }

        public static Window ActiveWindow
        {
            get => active;
            set => active = value;
        }

        public Document Document { get; }
        public InteractionContext ActiveContext { get; }
        public DocObject Scene => Document.MainPart;
        public Units Units { get; } = new Units();
        public InteractionMode InteractionMode { get; set; } = InteractionMode.Solid;
        public Tool ActiveTool => tool;

        public void SetTool(Tool newTool)
        {
            if (tool != null)
                tool.Enable(false);
            tool = newTool;
            if (tool != null)
            {
                tool.Attach(this);
                tool.Enable(true);
            }
        }

        public void Close()
        {
            windows.Remove(this);
            if (active == this)
                active = windows.LastOrDefault();
        }
    }

    #endregion

    #region Tools

    public class ToolGuideLayout
    {
        internal readonly List<List<Command>> Groups = new List<List<Command>>();

        public void AddButton(Command command) => Groups.Add(new List<Command> { command });
        public void AddButtonGroup(int columns, params Command[] buttons) => Groups.Add(buttons.ToList());
        public void AddButtonGroup(params Command[] buttons) => Groups.Add(buttons.ToList());
        public ICollection<Command> Commands => Groups.SelectMany(g => g).ToList();
    }

    /// <summary>A tool: the host calls it back when it is set, enabled, and when the user clicks.</summary>
    public abstract class Tool
    {
        protected Tool(InteractionMode mode) { Mode = mode; }
        protected Tool() : this(InteractionMode.Solid) { }

        public InteractionMode Mode { get; }
        public Window Window { get; private set; }
        public InteractionContext InteractionContext => Window?.ActiveContext;
        public object Rendering { get; set; }
        public ICollection<Type> SelectionTypes { get; set; } = new Type[0];
        public string StatusText { get; set; }
        public ToolGuideLayout ToolGuideLayout { get; private set; }
        public string ToolbarLayout { get; private set; }
        public virtual string OptionsXml => null;
        public bool IsEnabled { get; private set; }

        internal void Attach(Window w)
        {
            Window = w;
            OnInitialize();
        }

        internal void Enable(bool enable)
        {
            IsEnabled = enable;
            OnEnable(enable);
        }

        protected void SetToolGuideLayout(ToolGuideLayout layout) => ToolGuideLayout = layout;
        protected void SetToolbarLayout(string xml) => ToolbarLayout = xml;

        protected virtual void OnInitialize() { }
        protected virtual void OnEnable(bool enable) { }
        protected virtual IDocObject AdjustSelection(IDocObject docObject) => docObject;
        protected virtual bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnDragStart(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual void OnDragEnd(System.Drawing.Point cursorPos, Line cursorRay) { }
        protected virtual bool OnMouseMove(System.Drawing.Point cursorPos, Line cursorRay, MouseButtons buttons) => false;

        /// <summary>The user clicks on an object: it is preselected, offered to AdjustSelection, then the click is handed to the tool.</summary>
        public void Click(IDocObject target, Point point)
        {
            IDocObject adjusted = target == null ? null : AdjustSelection(target);
            InteractionContext.Preselection = adjusted;
            if (adjusted != null)
                InteractionContext.SetSelectionPoint(adjusted, point);
            var ray = Line.Create(point, Direction.DirZ);
            if (!OnClickStart(System.Drawing.Point.Empty, ray))
                OnClickEvent(System.Drawing.Point.Empty, ray);
            Application.UpdateCommands();
        }

        /// <summary>The object this tool would pick for the given one.</summary>
        public IDocObject Adjust(IDocObject o) => AdjustSelection(o);
    }

    #endregion

    #region Application and panels

    public enum Panel
    {
        Structure,
        Layers,
        Selection,
        Groups,
        Views,
        Options,
        Properties,
        Profils
    }

    public class PanelTab
    {
        static readonly List<PanelTab> tabs = new List<PanelTab>();
        PanelTab(Command command, Control control, Panel panel) { Command = command; Control = control; Panel = panel; }

        public static PanelTab Create(Command command, Control control, Panel panel)
        {
            var t = new PanelTab(command, control, panel);
            tabs.Add(t);
            return t;
        }

        public static ICollection<PanelTab> GetTabs(Command command) => tabs.Where(t => t.Command == command).ToList();
        public Command Command { get; }
        public Control Control { get; }
        public Panel Panel { get; }
        public void Close()
        {
            tabs.Remove(this);
            Control.Dispose();
        }
    }

    public static class Application
    {
        /// <summary>The host's main window, as the owner of dialogs (none: dialogs have no owner here).</summary>
        public static IWin32Window MainWindow => null;

        public static List<object> SelectionHandlers { get; } = new List<object>();
        public static List<Extensibility.OptionsPage> OptionsPages { get; } = new List<Extensibility.OptionsPage>();
        public static List<Extensibility.PropertyDisplay> PropertyDisplays { get; } = new List<Extensibility.PropertyDisplay>();
        public static List<object> FileHandlers { get; } = new List<object>();
        public static List<Extensibility.SheetMetalFormHandler> SheetMetalFormHandlers { get; } = new List<Extensibility.SheetMetalFormHandler>();

        public static void AddSelectionHandler<T>(Extensibility.SelectionHandler<T> handler) where T : class, IDocObject => SelectionHandlers.Add(handler);
        public static void AddOptionsPage(Extensibility.OptionsPage page) => OptionsPages.Add(page);
        public static void AddPropertyDisplay(Extensibility.PropertyDisplay display) => PropertyDisplays.Add(display);
        public static void AddFileHandler(Extensibility.FileOpenHandler handler) => FileHandlers.Add(handler);
        public static void AddFileHandler(Extensibility.FileSaveHandler handler) => FileHandlers.Add(handler);
        public static void AddSheetMetalFormHandler(Extensibility.SheetMetalFormHandler handler) => SheetMetalFormHandlers.Add(handler);

        /// <summary>Runs every command's update, as the host does after a change.</summary>
        public static void UpdateCommands()
        {
            foreach (var c in Command.AllCommands)
                c.Update();
        }

    }


    public static class Environment
    {
        public enum SpecialFolder { Personal, MyDocuments, Desktop, ApplicationData, LocalApplicationData, ProgramFiles }
        public static string GetEnvironmentVariable(string name) => System.Environment.GetEnvironmentVariable(name);
        public static string GetFolderPath(SpecialFolder folder) =>
            System.Environment.GetFolderPath((System.Environment.SpecialFolder)Enum.Parse(typeof(System.Environment.SpecialFolder), folder.ToString()));
    }

    public class LocationPoint
    {
        LocationPoint(string name) { Name = name; }
        public string Name { get; }
        public static LocationPoint UpperLeft => new LocationPoint("UpperLeft");
        public static LocationPoint RightMid => new LocationPoint("RightMid");
        public static LocationPoint Center => new LocationPoint("Center");
    }

    #endregion
}
