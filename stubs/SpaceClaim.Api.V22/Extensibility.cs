// Stand-in for the CAD host's add-in API (SpaceClaim.Api.V22.Extensibility), written from the
// add-in's call sites: the add-in interfaces the host program calls, command capsules, options
// pages, property displays, selection handlers, file and sheet-metal form handlers; and the host's
// script engine (SpaceClaim.Api.V22.Unsupported), which records what it is handed, answers the
// selection queries the add-in measures bodies with, and does the few commands the add-in runs on
// the selected faces (datum plane between two faces, offset faces, extrude a face up to a plane).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Extensibility
{
    public interface IExtensibility
    {
        bool Connect();
        void Disconnect();
    }

    public interface ICommandExtensibility
    {
        void Initialize();
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI();
    }

    /// <summary>Base of an add-in's main class.</summary>
    public abstract class AddIn { }

    /// <summary>A command of the add-in: created under its name when initialized, then updated and executed by the host.</summary>
    public class CommandCapsule
    {
        readonly string name, text, hint;
        readonly Image image;

        public CommandCapsule(string commandName, string text) : this(commandName, text, null, null) { }

        public CommandCapsule(string commandName, string text, Image image, string hint)
        {
            name = commandName;
            this.text = text;
            this.image = image;
            this.hint = hint;
        }

        public Command Command { get; private set; }
        public string Name => name;

        public void Initialize()
        {
            Command = Command.Create(name);
            Command.Text = text ?? "";
            Command.Hint = hint;
            Command.Image = image;
            Command.Updating += (s, e) => OnUpdate(Command);
            Command.Executing += (s, e) => OnExecute(Command, e.ExecutionContext, e.ButtonRectangle);
            OnInitialize(Command);
        }

        protected virtual void OnInitialize(Command command) { }
        protected virtual void OnUpdate(Command command) { }
        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect) { }
    }

    public abstract class OptionsPage
    {
        public abstract Command Command { get; }
        public abstract Control CreateControl();
        public abstract void OnLoad(Control pageControl);
        public abstract void OnSave(Control pageControl);
    }

    public abstract class PropertyDisplay
    {
        protected PropertyDisplay(string category, string name) { Category = category; Name = name; }
        public string Category { get; }
        public string Name { get; }
        public abstract string GetValue(IDocObject obj);
        public virtual bool SetValue(IDocObject obj, string value) => false;
        public virtual ICollection<string> AllowableValues => null;
    }

    public abstract class ReadOnlyPropertyDisplay : PropertyDisplay
    {
        protected ReadOnlyPropertyDisplay(string category, string name) : base(category, name) { }
    }

    public abstract class SimplePropertyDisplay : PropertyDisplay
    {
        protected SimplePropertyDisplay(string category, string name) : base(category, name) { }
        public abstract override bool SetValue(IDocObject obj, string value);
    }

    public class SelectionResult
    {
        SelectionResult(string text, ICollection<IDocObject> objects) { Text = text; Objects = objects; }
        public static SelectionResult Create(string text, IEnumerable<IDocObject> objects) => new SelectionResult(text, objects.ToList());
        public string Text { get; }
        public ICollection<IDocObject> Objects { get; }
    }

    public abstract class SelectionHandler<T> where T : class, IDocObject
    {
        public abstract ICollection<SelectionResult> CreateSelectionResults(T selectedObject);
    }

    public abstract class FileOpenHandler
    {
        protected FileOpenHandler(string description, params string[] extensions) { Description = description; Extensions = extensions; }
        public string Description { get; }
        public string[] Extensions { get; }
        public abstract void OpenFile(string path, Window targetWindow);
    }

    public abstract class FileSaveHandler
    {
        protected FileSaveHandler(string description, params string[] extensions) { Description = description; Extensions = extensions; }
        public string Description { get; }
        public string[] Extensions { get; }
        public abstract void SaveFile(string path);
    }

    public class SheetMetalFormPreview
    {
        public SheetMetalFormPreview(string name, Profile profile) { Name = name; Profile = profile; }
        public string Name { get; }
        public Profile Profile { get; }
    }

    public class SheetMetalForm : DocObject, ISheetMetalForm
    {
        internal SheetMetalForm(DocObject parent, Profile profile) : base(parent) { Profile = profile; }
        public Profile Profile { get; }
        public SheetMetalForm Copy(DesignFace substrate, Frame frame) => new SheetMetalForm(substrate.Parent, Profile);
    }

    public static class ExtrusionForm
    {
        public static SheetMetalForm Create(DesignFace substrate, Profile profile, double height) => new SheetMetalForm(substrate.Parent, profile);
    }

    public abstract class SheetMetalFormHandler
    {
        public abstract SheetMetalFormPreview CreatePreview();
        public abstract SheetMetalForm CreateForm(DesignFace substrate, Profile profile);
    }

    /// <summary>The same registry as SpaceClaim.Api.V22.Application, under the name some files use.</summary>
    public static class Application
    {
        public static void AddOptionsPage(OptionsPage page) => V22.Application.AddOptionsPage(page);
        public static void AddPropertyDisplay(PropertyDisplay display) => V22.Application.AddPropertyDisplay(display);
        public static IWin32Window MainWindow => V22.Application.MainWindow;
    }
}

namespace SpaceClaim.Api.V22.Unsupported
{
    public static class JournalMethods
    {
        public static List<string> AutoLoaded { get; } = new List<string>();
        public static void RecordAutoLoadAddIn(string name, string manifest) => AutoLoaded.Add(name);
    }

    /// <summary>The script engine's selection queries the add-in runs, from the window's single selection:
    /// ConvertToFaces, FilterMaxArea (the faces of the largest area), Head (the first), GetTangentChain (the faces
    /// joined to it by tangent edges); SetActive makes the result the window's selection.</summary>
    internal static class ScriptSelection
    {
        const string Start = "Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection)";
        const string End = ").SetActive()";

        public static void Run(string command)
        {
            var context = Window.ActiveWindow?.ActiveContext;
            if (context == null || !command.StartsWith(Start) || !command.EndsWith(End))
                return;
            var items = new List<IDocObject>();
            if (context.SingleSelection != null)
                items.Add(context.SingleSelection);
            foreach (string op in command.Substring(Start.Length, command.Length - Start.Length - End.Length).Replace("()", "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var faces = items.OfType<IDesignFace>().ToList();
                switch (op)
                {
                    case "ConvertToFaces":
                        items = items.SelectMany(o => o is IDesignBody b ? b.Faces.Cast<IDocObject>() : o is IDesignFace ? new[] { o } : new IDocObject[0]).ToList();
                        break;
                    case "FilterMaxArea":
                        double max = faces.Count == 0 ? 0 : faces.Max(f => f.Shape.Area);
                        items = faces.Where(f => f.Shape.Area >= max * (1 - 1e-6)).Cast<IDocObject>().ToList();
                        break;
                    case "Head":
                        items = items.Take(1).ToList();
                        break;
                    case "GetTangentChain":
                        items = faces.SelectMany(TangentChain).Distinct().Cast<IDocObject>().ToList();
                        break;
                    case "Faces":
                    case "Face":
                        break;
                    default:
                        return;
                }
            }
            context.Selection = items;
        }

        /// <summary>The face and the faces reached from it across edges where the two faces meet tangentially.</summary>
        static IEnumerable<IDesignFace> TangentChain(IDesignFace start)
        {
            var chain = new List<IDesignFace> { start };
            for (int i = 0; i < chain.Count; i++)
                foreach (IDesignEdge edge in chain[i].Edges)
                {
                    Geometry.Point mid = edge.Shape.ProjectPoint(edge.Shape.StartPoint + (edge.Shape.EndPoint - edge.Shape.StartPoint) / 2).Point;
                    Direction normal = chain[i].Shape.Geometry.ProjectPoint(mid).Normal;
                    foreach (IDesignFace next in edge.Faces)
                        if (!chain.Contains(next) && next.Shape.Geometry.ProjectPoint(mid).Normal.IsParallel(normal))
                            chain.Add(next);
                }
            return chain;
        }
    }

    /// <summary>The host's script engine is not rebuilt: it records each command it is handed. The two
    /// selection queries the add-in runs on the single selection to measure a body are answered, and
    /// three commands on the selected faces change the model: a datum plane between two planar faces,
    /// an offset of faces and a face extruded up to a datum plane.</summary>
    public class ScriptEnvironment
    {
        static ScriptEnvironment instance;
        public static List<string> Commands { get; } = new List<string>();
        public static ScriptEnvironment GetOrCreate(bool create = true) => instance ?? (instance = new ScriptEnvironment());
        public bool RunCommand(string command)
        {
            Commands.Add(command);
            ScriptSelection.Run(command);
            RunOnSelection(command);
            return true;
        }

        public bool RunScript(string path)
        {
            Commands.Add("RunScript " + path);
            return true;
        }

        #region Commands on the selection

        /// <summary>Does what the command does to the selected objects (Selection[i] in the command is the i-th selected object).</summary>
        static void RunOnSelection(string command)
        {
            var window = Window.ActiveWindow;
            if (window == null)
                return;
            var selection = window.ActiveContext.Selection.ToList();
            var index = System.Text.RegularExpressions.Regex.Matches(command, @"Selection\[(\d+)\]").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => int.Parse(m.Groups[1].Value)).Where(i => i < selection.Count).ToList();
            var faces = index.Select(i => selection[i]).OfType<IDesignFace>().Distinct().ToList();
            if (command.Contains("DatumPlaneCreator.Create(") && faces.Count == 2 && faces.All(f => f.Shape.Geometry is Plane))
                DatumPlane.Create(window.Document.MainPart, "Plane", MidPlane(faces[0].Shape, faces[1].Shape));
            else if (command.Contains("OffsetFaces.Execute(") && TryMillimetres(command, out double distance))
                foreach (IDesignFace f in faces)
                    f.Master.Shape.Body.OffsetFaces(new[] { f.Master.Shape }, distance);
            else if (command.Contains("ExtrudeFaces.UpTo(") && index.Count > 1 && selection[index[0]] is IDesignFace face && selection[index.Last()] is IDatumPlane upTo)
                face.Master.Shape.Body.ExtrudeUpTo(face.Master.Shape, face.TransformToMaster * upTo.Shape.Geometry);
        }

        /// <summary>The plane of the points at the same signed distance from both faces' planes (their bisector, or the middle plane of parallel faces).</summary>
        static Plane MidPlane(Modeler.Face a, Modeler.Face b)
        {
            Plane pa = (Plane)a.Geometry, pb = (Plane)b.Geometry;
            Vector na = (a.IsReversed ? -pa.Frame.DirZ : pa.Frame.DirZ).UnitVector, nb = (b.IsReversed ? -pb.Frame.DirZ : pb.Frame.DirZ).UnitVector;
            double s = (na - nb).Magnitude > 1e-9 ? -1 : 1;
            Vector normal = na + nb * s;
            double k = Vector.Dot(na, pa.Frame.Origin.Vector) + s * Vector.Dot(nb, pb.Frame.Origin.Vector);
            Geometry.Point centre = a.GetBoundingBox(Matrix.Identity).Center + (b.GetBoundingBox(Matrix.Identity).Center - a.GetBoundingBox(Matrix.Identity).Center) / 2;
            Geometry.Point origin = centre + normal * ((k - Vector.Dot(normal, centre.Vector)) / normal.MagnitudeSquared);
            return Plane.Create(Frame.Create(origin, normal.Direction));
        }

        static bool TryMillimetres(string command, out double metres)
        {
            var m = System.Text.RegularExpressions.Regex.Match(command, @"MM\((-?[\d.]+)\)");
            metres = m.Success ? double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) / 1000 : 0;
            return m.Success;
        }

        #endregion
    }
}
