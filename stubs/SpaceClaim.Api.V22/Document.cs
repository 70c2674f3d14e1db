// Stand-in for the CAD host's document tree (SpaceClaim.Api.V22), written from the add-in's call
// sites: documents (saved and loaded in a plain text form of their curves and datum planes), parts,
// components with placement and occurrences, design bodies, faces, edges, curves, datum planes and lines, coordinate systems, layers, custom properties, text attributes,
// colours and visibility, sheet-metal parts (thickness and bends read off their bodies' faces, forms).
// Objects seen through a component are occurrences (the *General classes): their shapes are copies
// of the master's, placed by the components' placements.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22
{
    #region Interfaces

    public interface IDocObject
    {
        IDocObject Parent { get; }
        Document Document { get; }
        IDocObject Root { get; }
        bool IsDeleted { get; }
        Moniker<IDocObject> Moniker { get; }
        Matrix TransformToMaster { get; }
        T GetAncestor<T>() where T : class, IDocObject;
        ICollection<T> GetChildren<T>() where T : class, IDocObject;
        ICollection<T> GetDescendants<T>() where T : class, IDocObject;
        void SetTextAttribute(string name, string value);
        bool TryGetTextAttribute(string name, out string value);
        void RemoveTextAttribute(string name);
        IDocObject Copy();
        void Delete();
    }

    public interface IDeletable { void Delete(); }
    public interface ITransformable { void Transform(Matrix trans); }
    public interface IHasArea { double Area { get; } }
    public interface IBounded { Box GetBoundingBox(Matrix trans, bool includeSheets = false); }
    public interface ICurveShape : IShape { new Curve Geometry { get; } }
    public interface IHasTrimmedCurve : IDocObject { ITrimmedCurve Shape { get; } }
    public interface IHasTrimmedSurface : IDocObject { ITrimmedSurface Shape { get; } }
    public interface IHasTrimmedSpace : IDocObject { ITrimmedSpace Shape { get; } }
    public interface IHasMassProperties { MassProperties MassProperties { get; } }
    public interface IHasColor { Color? GetColor(IAppearanceContext context); void SetColor(IAppearanceContext context, Color? color); }
    public interface IAppearanceContext { }
    public interface IInstance : IDocObject { Matrix Placement { get; set; } }
    public interface IConnection { }

    public interface IPart : IDocObject
    {
        Part Master { get; }
        string Name { get; }
        PartType Type { get; }
        ICollection<IDesignBody> Bodies { get; }
        ICollection<IComponent> Components { get; }
        ICollection<IDesignCurve> Curves { get; }
        ICollection<ICoordinateSystem> CoordinateSystems { get; }
        ICollection<IDatumPlane> DatumPlanes { get; }
        IInstance Instance { get; }
        Matrix TransformToMaster { get; }
    }

    public interface IComponent : IInstance, ITransformable
    {
        Component Master { get; }
        IPart Content { get; }
        string Name { get; }
        Part Template { get; }
        Matrix TransformToMaster { get; }
    }

    public interface IDesignBody : IHasTrimmedSpace, IHasMassProperties, ITransformable, IHasColor
    {
        DesignBody Master { get; }
        new IPart Parent { get; }
        IDesignBody Original { get; }
        new Body Shape { get; }
        string Name { get; }
        Layer Layer { get; set; }
        ICollection<IDesignFace> Faces { get; }
        ICollection<IDesignEdge> Edges { get; }
        Matrix TransformToMaster { get; }
    }

    public interface IDesignFace : IHasTrimmedSurface, IHasColor
    {
        DesignFace Master { get; }
        new Face Shape { get; }
        new IDesignBody Parent { get; }
        ICollection<IDesignEdge> Edges { get; }
        ICollection<IDesignFace> AdjacentFaces { get; }
        Matrix TransformToMaster { get; }
    }

    public interface IDesignEdge : IHasTrimmedCurve
    {
        DesignEdge Master { get; }
        new Edge Shape { get; }
        new IDesignBody Parent { get; }
        ICollection<IDesignFace> Faces { get; }
        Matrix TransformToMaster { get; }
    }

    public interface IDesignCurve : IHasTrimmedCurve, ITransformable, IHasColor
    {
        DesignCurve Master { get; }
        new ITrimmedCurve Shape { get; set; }
        Layer Layer { get; set; }
        Matrix TransformToMaster { get; }
    }

    public interface ICoordinateSystem : IDocObject
    {
        CoordinateSystem Master { get; }
        Frame Frame { get; }
    }

    public interface IDatumPlane : IDocObject
    {
        DatumPlane Master { get; }
        new DatumPlaneShape Shape { get; }
    }

    public interface ICylindricalBend : IDocObject { double InnerRadius { get; } }
    public interface ISheetMetalForm : IDocObject { }

    #endregion

    public enum PartType { Empty, Rigid, Body, Workpiece, Sheetmetal, Assembly }

    public class Moniker<T> where T : class, IDocObject
    {
        readonly T target;
        internal Moniker(T target) { this.target = target; }
        public override string ToString() => "#" + RuntimeIdentity(target);
        static int RuntimeIdentity(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
    }

    /// <summary>A master object of the document tree.</summary>
    public abstract class DocObject : IDocObject, IDeletable
    {
        internal DocObject parent;
        internal readonly List<DocObject> children = new List<DocObject>();
        internal readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        internal Color? color;
        bool deleted;

        internal DocObject(DocObject parent)
        {
            this.parent = parent;
            parent?.children.Add(this);
        }

        public virtual IDocObject Parent => parent;
        public virtual Document Document => parent?.Document;
        public DocObject Root { get { DocObject o = this; while (o.parent != null) o = o.parent; return o; } }
        IDocObject IDocObject.Root => Root;
        public bool IsDeleted => deleted || (parent != null && parent.IsDeleted);
        public Moniker<IDocObject> Moniker => new Moniker<IDocObject>(this);
        public virtual DocObject Master => this;
        public Matrix TransformToMaster => Matrix.Identity;

        public T GetAncestor<T>() where T : class, IDocObject => DocTree.Ancestor<T>(this);
        public ICollection<T> GetChildren<T>() where T : class, IDocObject => DocTree.Children(this).OfType<T>().ToList();
        public ICollection<T> GetDescendants<T>() where T : class, IDocObject => DocTree.Descendants<T>(this);
        internal virtual IEnumerable<IDocObject> ChildObjects => children.Where(c => !c.deleted);

        public void SetTextAttribute(string name, string value) => attributes[name] = value;
        public bool TryGetTextAttribute(string name, out string value) => attributes.TryGetValue(name, out value);
        public void RemoveTextAttribute(string name) => attributes.Remove(name);
        public IDictionary<string, string> TextAttributes => attributes;

        public Color? GetColor(IAppearanceContext context) => color;
        public void SetColor(IAppearanceContext context, Color? c) => color = c;

        /// <summary>
        /// Any object that does not override Copy throws here, where SpaceClaim gives a copy of the
        /// object.
        /// </summary>
        public virtual IDocObject Copy() => throw new NotSupportedException("Copy of " + GetType().Name);

        public virtual void Delete()
        {
            deleted = true;
            parent?.children.Remove(this);
        }
    }

    /// <summary>Walks the tree: children of masters and of occurrences alike.</summary>
    internal static class DocTree
    {
        public static IEnumerable<IDocObject> Children(IDocObject o)
        {
            if (o is DocObject d)
                return d.ChildObjects;
            if (o is Occurrence occ)
                return occ.ChildOccurrences;
            return Enumerable.Empty<IDocObject>();
        }

        public static T Ancestor<T>(IDocObject o) where T : class, IDocObject
        {
            for (IDocObject p = o; p != null; p = p.Parent)
                if (p is T t)
                    return t;
            return null;
        }

        public static ICollection<T> Descendants<T>(IDocObject o) where T : class, IDocObject
        {
            var list = new List<T>();
            var stack = new Stack<IDocObject>();
            stack.Push(o);
            while (stack.Count > 0)
            {
                var x = stack.Pop();
                if (x is T t)
                    list.Add(t);
                foreach (var c in Children(x).Reverse())
                    stack.Push(c);
            }
            return list;
        }
    }

    #region Documents and parts

    public class Document
    {
        readonly List<Part> parts = new List<Part>();
        readonly List<Layer> layers = new List<Layer>();

        /// <summary>What the host was asked to do that it does not model (imports, scripts...), in order.</summary>
        public static List<string> Journal { get; } = new List<string>();

        Document()
        {
            layers.Add(new Layer(this, "Layer0", Color.Gray));
        }

        public static Document Create()
        {
            var doc = new Document();
            doc.MainPart = new Part(doc, "Conception1");
            return doc;
        }

        /// <summary>Opens a file in a new document and window (the importer is a stand-in: it records the file).</summary>
        public static Document Open(string path, ImportOptions options)
        {
            // The stub imports nothing. It records the call and, for an existing file, gives an
            // empty document named after the file, with a window. SpaceClaim reads the file's
            // content into the document.
            Journal.Add("Open " + path);
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            var doc = Create();
            doc.Path = path;
            doc.MainPart.name = System.IO.Path.GetFileNameWithoutExtension(path);
            Window.Create(doc);
            return doc;
        }

        /// <summary>First line of a document the stand-in saves: then its main part's loose curves, its datum planes
        /// and their curves, one a line ("line part|plane" ends, "arc part|plane" circle frame, radius, bounds; "plane" frame).</summary>
        const string SavedForm = "# design curves and datum planes (host stand-in)";

        /// <summary>Loads a file without a window: a document the stand-in saved gives its curves and planes back, any other is recorded and empty.</summary>
        public static Document Load(string path)
        {
            // Only a file that starts with SavedForm gives curves and planes back. Any other file
            // gives an empty main part, unlike SpaceClaim, which reads the file's content.
            Journal.Add("Load " + path);
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found", path);
            var doc = Create();
            doc.Path = path;
            doc.MainPart.name = System.IO.Path.GetFileNameWithoutExtension(path);
            string[] lines = File.ReadAllLines(path);
            DatumPlane plane = null;
            foreach (string[] w in lines.Skip(1).Where(l => lines[0] == SavedForm).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                double[] n = w.Skip(w[0] == "plane" ? 1 : 2).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                Point At(int i) => Point.Create(n[i], n[i + 1], n[i + 2]);
                Frame FrameAt(int i) => Frame.Create(At(i), Direction.Create(n[i + 3], n[i + 4], n[i + 5]), Direction.Create(n[i + 6], n[i + 7], n[i + 8]));
                if (w[0] == "plane")
                    plane = DatumPlane.Create(doc.MainPart, "Plane", Plane.Create(FrameAt(0)));
                else
                    new DesignCurve(w[1] == "plane" ? (DocObject)plane : doc.MainPart, w[0] == "line" ? CurveSegment.Create(At(0), At(3))
                        : CurveSegment.Create(Circle.Create(FrameAt(0), n[9]), Interval.Create(n[10], n[11])));
            }
            return doc;
        }

        public static Document Load(string path, ImportOptions options) => Load(path);

        /// <summary>Closes a document the add-in loaded; the stand-in keeps no list of them and only records it.</summary>
        public void Close() => Journal.Add("Close " + Path);

        public Part MainPart { get; internal set; }
        public ICollection<Part> Parts => parts.Where(p => !p.IsDeleted).ToList();
        public ICollection<Layer> Layers => layers.ToList();
        public Layer DefaultLayer => layers[0];
        public string Path { get; set; } = "";
        public IDictionary<string, CustomProperty> CustomProperties { get; } = new Dictionary<string, CustomProperty>();

        internal void AddPart(Part p) => parts.Add(p);
        internal void AddLayer(Layer l) => layers.Add(l);
        internal void RemoveLayer(Layer l) => layers.Remove(l);

        public Layer GetLayer(string name) => layers.FirstOrDefault(l => l.Name == name);

        /// <summary>Writes the main part's lines, arcs and circles and its datum planes with theirs, in the form Load reads.</summary>
        public void Save(string path)
        {
            // Only loose lines and circular curves of the main part and its datum planes are
            // written, as text. Bodies, components and other curves are dropped, unlike
            // SpaceClaim, which saves the whole document.
            Path = path;
            Journal.Add("Save " + path);
            string Numbers(params double[] x) => string.Join(" ", x.Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
            string Vectors(params Vector[] v) => Numbers(v.SelectMany(x => new[] { x.X, x.Y, x.Z }).ToArray());
            string OfFrame(Frame f) => Vectors(f.Origin.Vector, f.DirX.UnitVector, f.DirY.UnitVector);
            IEnumerable<string> OfCurves(IEnumerable<DesignCurve> curves, string owner) => curves.Where(c => c.Shape.Geometry is Line || c.Shape.Geometry is Circle)
                .Select(c => c.Shape.Geometry is Circle circle ? $"arc {owner} {OfFrame(circle.Frame)} {Numbers(circle.Radius, c.Shape.Bounds.Start, c.Shape.Bounds.End)}"
                    : $"line {owner} {Vectors(c.Shape.StartPoint.Vector, c.Shape.EndPoint.Vector)}");
            var lines = new List<string> { SavedForm };
            lines.AddRange(OfCurves(MainPart.Curves, "part"));
            foreach (DatumPlane plane in MainPart.DatumPlanes)
            {
                lines.Add("plane " + OfFrame(plane.Shape.Geometry.Frame));
                lines.AddRange(OfCurves(plane.Curves, "plane"));
            }
            File.WriteAllLines(path, lines);
        }

    }

    public class CustomProperty
    {
        internal CustomProperty(string name, object value) { Name = name; Value = value; }
        public static CustomProperty Create(Document doc, string name, object value)
        {
            var p = new CustomProperty(name, value);
            doc.CustomProperties[name] = p;
            return p;
        }
        public string Name { get; }
        public object Value { get; set; }
        /// <summary>
        /// The body is empty, so the property stays in the document's CustomProperties. In
        /// SpaceClaim, deleting the property removes it from the document.
        /// </summary>
        public void Delete() { }
        public override string ToString() => Value?.ToString();
    }

    public class Part : DocObject, IPart
    {
        readonly Document document;
        internal string name;
        bool isSheetMetal;
        internal readonly Dictionary<DesignFace, CylindricalBend> bends = new Dictionary<DesignFace, CylindricalBend>();

        internal Part(Document doc, string name) : base(null)
        {
            document = doc;
            this.name = name;
            doc.AddPart(this);
        }

        public static Part Create(Document doc, string name) => new Part(doc, name);
        public static Part CreateSheetMetal(Document doc, string name) => new Part(doc, name) { isSheetMetal = true };

        public override Document Document => document;
        public new Part Master => this;
        public string Name { get => name; set => name = value; }
        public PartType Type => children.Any(c => c is Component) ? PartType.Assembly : children.Any(c => c is DesignBody || c is DesignCurve) ? PartType.Body : PartType.Empty;
        public ICollection<DesignBody> Bodies => children.OfType<DesignBody>().ToList();
        public ICollection<Component> Components => children.OfType<Component>().ToList();
        public ICollection<DesignCurve> Curves => children.OfType<DesignCurve>().ToList();
        public ICollection<DatumPlane> DatumPlanes => children.OfType<DatumPlane>().ToList();
        public ICollection<DatumLine> DatumLines => children.OfType<DatumLine>().ToList();
        public ICollection<CoordinateSystem> CoordinateSystems => children.OfType<CoordinateSystem>().ToList();
        public ICollection<Table> Tables => children.OfType<Table>().ToList();
        public IDictionary<string, CustomPartProperty> CustomProperties { get; } = new Dictionary<string, CustomPartProperty>();
        /// <summary>The sheet-metal aspect of a part created as sheet metal, else null.</summary>
        public SheetMetalAspect SheetMetal => isSheetMetal ? new SheetMetalAspect(this) : null;
        public IInstance Instance => null;
        internal override IEnumerable<IDocObject> ChildObjects => isSheetMetal ? base.ChildObjects.Concat(SheetMetal.Bends) : base.ChildObjects;

        ICollection<IDesignBody> IPart.Bodies => Bodies.Cast<IDesignBody>().ToList();
        ICollection<IComponent> IPart.Components => Components.Cast<IComponent>().ToList();
        ICollection<IDesignCurve> IPart.Curves => Curves.Cast<IDesignCurve>().ToList();
        ICollection<ICoordinateSystem> IPart.CoordinateSystems => CoordinateSystems.Cast<ICoordinateSystem>().ToList();
        ICollection<IDatumPlane> IPart.DatumPlanes => DatumPlanes.Cast<IDatumPlane>().ToList();

        public override void Delete()
        {
            base.Delete();
            foreach (var p in Document.Parts)
                foreach (var c in p.Components.Where(c => c.Template == this))
                    c.Delete();
        }

        public override string ToString() => name;
    }

    /// <summary>What a sheet-metal part knows of its sheets, read off its bodies' faces.</summary>
    public class SheetMetalAspect
    {
        readonly Part part;
        internal SheetMetalAspect(Part part) { this.part = part; }

        /// <summary>The smallest gap between two parallel plane faces of a body: the sheet's thickness.</summary>
        public double Thickness
        {
            get
            {
                double min = double.PositiveInfinity;
                foreach (var body in part.Bodies)
                {
                    var planes = body.Shape.Faces.Select(f => f.Geometry).OfType<Plane>().ToList();
                    for (int i = 0; i < planes.Count; i++)
                        for (int j = i + 1; j < planes.Count; j++)
                            if (planes[i].Frame.DirZ.IsParallel(planes[j].Frame.DirZ))
                            {
                                double gap = Math.Abs(Vector.Dot(planes[j].Frame.Origin - planes[i].Frame.Origin, planes[i].Frame.DirZ));
                                if (gap > 1e-9)
                                    min = Math.Min(min, gap);
                            }
                }
                return double.IsInfinity(min) ? 0 : min;
            }
        }

        /// <summary>A bend per pair of coaxial cylindrical faces of a body: the smaller one is its inner face.</summary>
        public ICollection<ICylindricalBend> Bends
        {
            get
            {
                var list = new List<ICylindricalBend>();
                foreach (var body in part.Bodies)
                {
                    var cylinders = body.Faces.Where(f => f.Shape.Geometry is Cylinder).ToList();
                    foreach (var inner in cylinders)
                    {
                        Cylinder c = (Cylinder)inner.Shape.Geometry;
                        if (cylinders.Any(o => o.Shape.Geometry is Cylinder oc && oc.Axis.IsCoincident(c.Axis) && oc.Radius > c.Radius + 1e-9))
                        {
                            if (!part.bends.TryGetValue(inner, out var bend))
                                part.bends[inner] = bend = new CylindricalBend(part, inner);
                            list.Add(bend);
                        }
                    }
                }
                return list;
            }
        }

        public ICollection<Extensibility.SheetMetalForm> Forms => part.Bodies.SelectMany(b => b.children.OfType<Extensibility.SheetMetalForm>()).ToList();
    }

    /// <summary>A bend of a sheet-metal part, known by its inner cylindrical face.</summary>
    public class CylindricalBend : DocObject, ICylindricalBend
    {
        internal CylindricalBend(Part part, DesignFace inner) : base(null)
        {
            parent = part;
            Inner = inner;
        }

        public DesignFace Inner { get; }
        public double InnerRadius => ((Cylinder)Inner.Shape.Geometry).Radius;
        public override string ToString() => "CylindricalBend R" + InnerRadius;
    }

    public class CustomPartProperty
    {
        internal CustomPartProperty(Part part, string name, object value) { Part = part; Name = name; Value = value; }

        /// <summary>Adds or replaces the property of the part.</summary>
        public static CustomPartProperty Create(Part part, string name, object value)
        {
            var p = new CustomPartProperty(part, name, value);
            part.CustomProperties[name] = p;
            return p;
        }
        public Part Part { get; }
        public string Name { get; }
        public object Value { get; set; }
        public void Delete() => Part.CustomProperties.Remove(Name);
        public override string ToString() => Value?.ToString();
    }

    public abstract class Instance : DocObject, IInstance
    {
        internal Instance(DocObject parent) : base(parent) { }
        public abstract Matrix Placement { get; set; }
    }

    public class Component : Instance, IComponent
    {
        string name;
        internal Matrix placement = Matrix.Identity;
        internal readonly Dictionary<DocObject, Occurrence> occurrences = new Dictionary<DocObject, Occurrence>();

        internal Component(Part parent, Part template) : base(parent)
        {
            Template = template;
        }

        public static Component Create(Part parent, Part template) => new Component(parent, template);
        public static Component CreateFromFile(Part parent, string path, ImportOptions options) => ComponentFiles.Import(parent, path, options);

        public new Component Master => this;
        public Part Template { get; internal set; }
        public string Name { get => name ?? Template?.Name; set => name = value; }
        public new Part Parent => (Part)parent;
        public override Matrix Placement { get => placement; set => placement = value; }
        public IPart Content => Occurrence.Get<PartGeneral>(this, Template);
        public new Matrix TransformToMaster => Matrix.Identity;
        public void Transform(Matrix trans) => placement = trans * placement;
        internal override IEnumerable<IDocObject> ChildObjects => new IDocObject[] { Content };
        public IComponent GetOccurrence(IDocObject context) => this;
        public override IDocObject Copy() => new Component((Part)parent, Template) { placement = placement };
        public override string ToString() => "Component " + Name;
    }

    public class Layer
    {
        readonly Document document;
        internal Layer(Document doc, string name, Color color) { document = doc; Name = name; Color = color; }
        public static Layer Create(Document doc, string name, Color color)
        {
            var l = new Layer(doc, name, color);
            doc.AddLayer(l);
            return l;
        }
        public string Name { get; set; }
        public Color Color { get; set; }
        public bool IsVisible { get; private set; } = true;
        public void SetVisible(IAppearanceContext context, bool visible) => IsVisible = visible;
        public void Delete() => document.RemoveLayer(this);
        public override string ToString() => Name;
    }

    #endregion

    #region Bodies, faces, edges

    public class DesignBody : DocObject, IDesignBody
    {
        Body shape;
        internal readonly Dictionary<Face, DesignFace> faceMap = new Dictionary<Face, DesignFace>();
        internal readonly Dictionary<Edge, DesignEdge> edgeMap = new Dictionary<Edge, DesignEdge>();

        internal DesignBody(Part parent, string name, Body shape) : base(parent)
        {
            Name = name;
            this.shape = shape;
            Layer = parent.Document?.DefaultLayer;
        }

        public static DesignBody Create(Part parent, string name, Body shape) => new DesignBody(parent, name, shape);

        public new DesignBody Master => this;
        public new Part Parent => (Part)parent;
        IPart IDesignBody.Parent => Parent;
        public IDesignBody Original => this;
        public new Matrix TransformToMaster => Matrix.Identity;
        public string Name { get; set; }
        public Layer Layer { get; set; }
        public bool IsVisible { get; private set; } = true;
        public UpdateState UpdateState => new UpdateState(shape);
        public Body Shape { get => shape; set { shape = value; faceMap.Clear(); edgeMap.Clear(); } }
        ITrimmedSpace IHasTrimmedSpace.Shape => shape;
        public MassProperties MassProperties => shape.MassProperties;
        public IPart Part => (Part)parent;

        public ICollection<DesignFace> Faces => shape.Faces.Select(GetDesignFace).ToList();
        public ICollection<DesignEdge> Edges => shape.Edges.Select(GetDesignEdge).ToList();
        ICollection<IDesignFace> IDesignBody.Faces => Faces.Cast<IDesignFace>().ToList();
        ICollection<IDesignEdge> IDesignBody.Edges => Edges.Cast<IDesignEdge>().ToList();
        internal override IEnumerable<IDocObject> ChildObjects => Faces.Cast<IDocObject>().Concat(Edges).Concat(base.ChildObjects);

        public DesignFace GetDesignFace(Face face)
        {
            if (!faceMap.TryGetValue(face, out var df))
                faceMap[face] = df = new DesignFace(this, face);
            return df;
        }

        public DesignEdge GetDesignEdge(Edge edge)
        {
            var key = edgeMap.Keys.FirstOrDefault(e => e == edge || SameEdge(e, edge));
            if (key != null)
            {
                var de = edgeMap[key];
                if (key != edge)
                {
                    edgeMap.Remove(key);
                    edgeMap[edge] = de;
                    de.edge = edge;
                }
                return de;
            }
            return edgeMap[edge] = new DesignEdge(this, edge);
        }

        static bool SameEdge(Edge a, Edge b) => a.Body == b.Body && a.Faces.Count == b.Faces.Count && !a.Faces.Except(b.Faces).Any() && ((a.StartPoint - b.StartPoint).Magnitude < 1e-9 && (a.EndPoint - b.EndPoint).Magnitude < 1e-9);

        public void Transform(Matrix trans) => shape.Transform(trans);
        public void SetVisibility(IAppearanceContext context, bool? visible) => IsVisible = visible ?? true;
        public override IDocObject Copy() => new DesignBody((Part)parent, Name, shape.Copy()) { Layer = Layer, color = color };
        public override string ToString() => "DesignBody " + Name;
    }

    /// <summary>The state of a body's shape: it changes when the shape is changed or a modelling call is made on it.</summary>
    public class UpdateState
    {
        readonly Body shape;
        readonly int version, calls;
        internal UpdateState(Body shape) { this.shape = shape; version = shape.Version; calls = shape.Calls.Count; }
        public override bool Equals(object obj) => obj is UpdateState u && u.shape == shape && u.version == version && u.calls == calls;
        public override int GetHashCode() => version ^ calls;
        public static bool operator ==(UpdateState a, UpdateState b) => Equals(a, b);
        public static bool operator !=(UpdateState a, UpdateState b) => !Equals(a, b);
    }

    /// <summary>A vector of unit length, as some files name it.</summary>
    public struct UnitVector
    {
        readonly Vector v;
        UnitVector(Vector v) { this.v = v; }
        public double X => v.X;
        public double Y => v.Y;
        public double Z => v.Z;
        public static implicit operator UnitVector(Vector v) => new UnitVector(v.Direction.UnitVector);
        public static implicit operator Vector(UnitVector u) => u.v;
    }

    public class DesignFace : DocObject, IDesignFace
    {
        internal DesignFace(DesignBody body, Face face) : base(null)
        {
            parent = body;
            Shape = face;
        }

        public new DesignFace Master => this;
        public Face Shape { get; }
        ITrimmedSurface IHasTrimmedSurface.Shape => Shape;
        public new DesignBody Parent => (DesignBody)parent;
        IDesignBody IDesignFace.Parent => Parent;
        public new Matrix TransformToMaster => Matrix.Identity;
        public UpdateState UpdateState => Parent.UpdateState;
        public ICollection<DesignEdge> Edges => Shape.Edges.Select(Parent.GetDesignEdge).ToList();
        ICollection<IDesignEdge> IDesignFace.Edges => Edges.Cast<IDesignEdge>().ToList();
        public ICollection<IDesignFace> AdjacentFaces => Shape.AdjacentFaces.Select(f => (IDesignFace)Parent.GetDesignFace(f)).ToList();
        /// <summary>
        /// The face is not removed: the stub only adds "DeleteFace" to the body's recorded calls,
        /// which changes its UpdateState. SpaceClaim removes the face from the body.
        /// </summary>
        public override void Delete() => Parent.Shape.Calls.Add("DeleteFace");
        public override string ToString() => "DesignFace " + Shape.Geometry?.GetType().Name;
    }

    public class DesignEdge : DocObject, IDesignEdge
    {
        internal Edge edge;
        internal DesignEdge(DesignBody body, Edge edge) : base(null)
        {
            parent = body;
            this.edge = edge;
        }

        public new DesignEdge Master => this;
        public Edge Shape => edge;
        ITrimmedCurve IHasTrimmedCurve.Shape => edge;
        public new DesignBody Parent => (DesignBody)parent;
        IDesignBody IDesignEdge.Parent => Parent;
        public new Matrix TransformToMaster => Matrix.Identity;
        public ICollection<DesignFace> Faces => edge.Faces.Select(Parent.GetDesignFace).ToList();
        ICollection<IDesignFace> IDesignEdge.Faces => Faces.Cast<IDesignFace>().ToList();
    }

    public class DesignCurve : DocObject, IDesignCurve
    {
        ITrimmedCurve shape;
        internal DesignCurve(DocObject parent, ITrimmedCurve shape) : base(parent)
        {
            this.shape = shape;
            Layer = parent.Document?.DefaultLayer;
            if (shape is CurveSegment s)
            {
                new CurvePoint(this, s.StartPoint);
                new CurvePoint(this, s.EndPoint);
            }
        }

        public static DesignCurve Create(Part parent, ITrimmedCurve shape) => new DesignCurve(parent, shape);
        public new DesignCurve Master => this;
        public new Part Parent => (Part)parent;
        public new Matrix TransformToMaster => Matrix.Identity;
        public ITrimmedCurve Shape
        {
            get => shape;
            set
            {
                shape = value;
                foreach (var cp in children.OfType<CurvePoint>().ToList())
                    children.Remove(cp);
                new CurvePoint(this, shape.StartPoint);
                new CurvePoint(this, shape.EndPoint);
            }
        }
        public Layer Layer { get; set; }
        public string Name { get; set; }
        public bool IsVisible { get; private set; } = true;
        public void SetVisibility(IAppearanceContext context, bool? visible) => IsVisible = visible ?? true;
        public void Transform(Matrix trans) => Shape = Curves.Transform(shape, trans);
        public override IDocObject Copy() => new DesignCurve((Part)parent, shape) { Layer = Layer, color = color };
        public override string ToString() => "DesignCurve " + shape;
    }

    public class CurvePoint : DocObject
    {
        internal CurvePoint(DesignCurve parent, Point position) : base(parent) { Position = position; }
        public Point Position { get; }
    }

    public class DatumPlaneShape : IShape
    {
        internal DatumPlaneShape(Plane plane) { Geometry = plane; }
        public Plane Geometry { get; }
        Geometry.GeometryBase IShape.Geometry => Geometry;
        public T GetGeometry<T>() where T : Geometry.GeometryBase => Geometry as T;
    }

    public class DatumPlane : DocObject, IDatumPlane, ITransformable
    {
        Plane plane;
        internal DatumPlane(Part parent, string name, Plane plane) : base(parent) { Name = name; this.plane = plane; }
        public static DatumPlane Create(Part parent, string name, Plane plane) => new DatumPlane(parent, name, plane);
        public new DatumPlane Master => this;
        public new Part Parent => (Part)parent;
        public string Name { get; set; }
        public DatumPlaneShape Shape => new DatumPlaneShape(plane);
        public ICollection<DesignCurve> Curves => children.OfType<DesignCurve>().ToList();
        public void Transform(Matrix trans)
        {
            plane = trans * plane;
            foreach (DesignCurve curve in Curves)
                curve.Transform(trans);
        }
    }

    public class DatumLineShape : IShape
    {
        internal DatumLineShape(Line line) { Geometry = line; }
        public Line Geometry { get; }
        Geometry.GeometryBase IShape.Geometry => Geometry;
        public T GetGeometry<T>() where T : Geometry.GeometryBase => Geometry as T;
    }

    public class DatumLine : DocObject, ITransformable
    {
        Line line;
        internal DatumLine(Part parent, string name, Line line) : base(parent) { Name = name; this.line = line; }
        public static DatumLine Create(Part parent, string name, Line line) => new DatumLine(parent, name, line);
        public string Name { get; set; }
        public DatumLineShape Shape => new DatumLineShape(line);
        public void Transform(Matrix trans) => line = trans * line;
    }

    public class CoordinateSystem : DocObject, ICoordinateSystem, ITransformable
    {
        internal CoordinateSystem(Part parent, string name, Frame frame) : base(parent) { Name = name; Frame = frame; }
        public static CoordinateSystem Create(Part parent, string name, Frame frame) => new CoordinateSystem(parent, name, frame);
        public new CoordinateSystem Master => this;
        public new Part Parent => (Part)parent;
        public string Name { get; set; }
        public Frame Frame { get; private set; }
        public void Transform(Matrix trans) => Frame = trans * Frame;
    }


    #endregion

    #region Occurrences

    /// <summary>An object seen through a component: its shape is the master's, placed by the component.</summary>
    public abstract class Occurrence : IDocObject, IDeletable
    {
        internal IComponent Through;   // the component whose content holds it
        internal DocObject MasterObject;

        internal static T Get<T>(IComponent through, DocObject master) where T : Occurrence, new()
        {
            var cache = (through as Component)?.occurrences ?? ((ComponentGeneral)through).occurrences;
            if (!cache.TryGetValue(master, out var occ))
                cache[master] = occ = new T { Through = through, MasterObject = master };
            return (T)occ;
        }

        internal static IDocObject Wrap(IComponent through, DocObject master)
        {
            switch (master)
            {
                case Part p: return Get<PartGeneral>(through, p);
                case Component c: return Get<ComponentGeneral>(through, c);
                case DesignBody b: return Get<DesignBodyGeneral>(through, b);
                case DesignFace f: return Get<DesignFaceGeneral>(through, f);
                case DesignEdge e: return Get<DesignEdgeGeneral>(through, e);
                case DesignCurve c: return Get<DesignCurveGeneral>(through, c);
                case CoordinateSystem cs: return Get<CoordinateSystemGeneral>(through, cs);
                case DatumPlane dp: return Get<DatumPlaneGeneral>(through, dp);
                case CylindricalBend cb: return Get<CylindricalBendGeneral>(through, cb);
                case Extensibility.SheetMetalForm sf: return Get<SheetMetalFormGeneral>(through, sf);
                default: return Get<DocObjectGeneral>(through, master);
            }
        }

        /// <summary>From the occurrence's space (the root part's) to the master's.</summary>
        public Matrix TransformToMaster
        {
            get
            {
                // the outer component's placement is applied last
                Matrix total = Matrix.Identity;
                var chain = new List<IComponent>();
                for (IComponent c = Through; c != null; c = (c as ComponentGeneral)?.Through)
                    chain.Add(c);
                foreach (var c in chain)
                    total = Placed(c) * total;
                return total.Inverse;
            }
        }

        static Matrix Placed(IComponent c) => c is ComponentGeneral cg ? cg.MasterComponent.Placement : ((Component)c).Placement;

        public virtual IDocObject Parent
        {
            get
            {
                if (MasterObject is Part)
                    return Through;
                return MasterObject.parent is Part ? Through.Content : Wrap(Through, MasterObject.parent);
            }
        }
        public Document Document => Through.Document;
        public IDocObject Root { get { IDocObject o = this; while (o.Parent != null) o = o.Parent; return o; } }
        public bool IsDeleted => MasterObject.IsDeleted || Through.IsDeleted;
        public Moniker<IDocObject> Moniker => new Moniker<IDocObject>(this);
        internal virtual IEnumerable<IDocObject> ChildOccurrences => DocTree.Children(MasterObject).OfType<DocObject>().Select(c => Wrap(Through, c));

        public T GetAncestor<T>() where T : class, IDocObject => DocTree.Ancestor<T>(this);
        public ICollection<T> GetChildren<T>() where T : class, IDocObject => DocTree.Children(this).OfType<T>().ToList();
        public ICollection<T> GetDescendants<T>() where T : class, IDocObject => DocTree.Descendants<T>(this);
        public void SetTextAttribute(string name, string value) => MasterObject.SetTextAttribute(name, value);
        public bool TryGetTextAttribute(string name, out string value) => MasterObject.TryGetTextAttribute(name, out value);
        public void RemoveTextAttribute(string name) => MasterObject.RemoveTextAttribute(name);
        public Color? GetColor(IAppearanceContext context) => MasterObject.GetColor(context);
        public void SetColor(IAppearanceContext context, Color? c) => MasterObject.SetColor(context, c);
        public IDocObject Copy() => MasterObject.Copy();
        public void Delete() => MasterObject.Delete();
        public override string ToString() => GetType().Name + " of " + MasterObject;
    }

    public class DocObjectGeneral : Occurrence { }

    public class PartGeneral : Occurrence, IPart
    {
        public Part Master => (Part)MasterObject;
        public string Name => Master.Name;
        public PartType Type => Master.Type;
        public ICollection<IDesignBody> Bodies => Master.Bodies.Select(b => (IDesignBody)Wrap(Through, b)).ToList();
        public ICollection<IComponent> Components => Master.Components.Select(c => (IComponent)Wrap(Through, c)).ToList();
        public ICollection<IDesignCurve> Curves => Master.Curves.Select(c => (IDesignCurve)Wrap(Through, c)).ToList();
        public ICollection<ICoordinateSystem> CoordinateSystems => Master.CoordinateSystems.Select(c => (ICoordinateSystem)Wrap(Through, c)).ToList();
        public ICollection<IDatumPlane> DatumPlanes => Master.DatumPlanes.Select(c => (IDatumPlane)Wrap(Through, c)).ToList();
        public IInstance Instance => Through;
    }

    public class ComponentGeneral : Occurrence, IComponent
    {
        internal readonly Dictionary<DocObject, Occurrence> occurrences = new Dictionary<DocObject, Occurrence>();
        internal Component MasterComponent => (Component)MasterObject;
        public Component Master => MasterComponent;
        public IPart Content => Get<PartGeneral>(this, MasterComponent.Template);
        public string Name => MasterComponent.Name;
        public Part Template => MasterComponent.Template;
        public Matrix Placement { get => TransformToMaster.Inverse * MasterComponent.Placement; set => MasterComponent.Placement = TransformToMaster * value; }
        public void Transform(Matrix trans) => MasterComponent.Placement = TransformToMaster * trans * TransformToMaster.Inverse * MasterComponent.Placement;
        public override IDocObject Parent => Through.Content;
        internal override IEnumerable<IDocObject> ChildOccurrences => new IDocObject[] { Content };
    }

    public class DesignBodyGeneral : Occurrence, IDesignBody
    {
        Body copy, source;
        int version = -1;
        public DesignBody Master => (DesignBody)MasterObject;
        public new IPart Parent => (IPart)base.Parent;
        public IDesignBody Original => Through is ComponentGeneral cg ? (IDesignBody)Wrap(cg.Through, Master) ?? Master : Master;
        public string Name => Master.Name;
        public Layer Layer { get => Master.Layer; set => Master.Layer = value; }
        /// <summary>The master's body placed in the root part's space.</summary>
        public Body Shape
        {
            get
            {
                Body master = Master.Shape;
                Matrix place = TransformToMaster.Inverse;
                if (copy == null || source != master || master.Version != version || placement != place)
                {
                    copy = master.Copy();
                    copy.Transform(place);
                    source = master;
                    version = master.Version;
                    placement = place;
                }
                return copy;
            }
        }
        Matrix placement;
        ITrimmedSpace IHasTrimmedSpace.Shape => Shape;
        public MassProperties MassProperties => Shape.MassProperties;
        public void Transform(Matrix trans) => Master.Transform(TransformToMaster * trans * TransformToMaster.Inverse);
        public ICollection<IDesignFace> Faces => Master.Faces.Select(f => (IDesignFace)Wrap(Through, f)).ToList();
        public ICollection<IDesignEdge> Edges => Master.Edges.Select(e => (IDesignEdge)Wrap(Through, e)).ToList();
        internal Face FaceOf(DesignFace f) { var list = Master.Shape.Faces.ToList(); int i = list.IndexOf(f.Shape); return Shape.Faces.ElementAt(i); }
        internal Edge EdgeOf(DesignEdge e) { var list = Master.Shape.Edges.ToList(); int i = list.FindIndex(x => x == e.Shape); return i < 0 ? null : Shape.Edges.ElementAt(i); }
    }

    public class DesignFaceGeneral : Occurrence, IDesignFace
    {
        public DesignFace Master => (DesignFace)MasterObject;
        public new IDesignBody Parent => (IDesignBody)Wrap(Through, Master.Parent);
        public Face Shape => ((DesignBodyGeneral)Parent).FaceOf(Master);
        ITrimmedSurface IHasTrimmedSurface.Shape => Shape;
        public ICollection<IDesignEdge> Edges => Master.Edges.Select(e => (IDesignEdge)Wrap(Through, e)).ToList();
        public ICollection<IDesignFace> AdjacentFaces => Master.AdjacentFaces.Select(f => (IDesignFace)Wrap(Through, (DocObject)f)).ToList();
    }

    public class DesignEdgeGeneral : Occurrence, IDesignEdge
    {
        public DesignEdge Master => (DesignEdge)MasterObject;
        public new IDesignBody Parent => (IDesignBody)Wrap(Through, Master.Parent);
        public Edge Shape => ((DesignBodyGeneral)Parent).EdgeOf(Master) ?? Master.Shape;
        ITrimmedCurve IHasTrimmedCurve.Shape => Shape;
        public ICollection<IDesignFace> Faces => Master.Faces.Select(f => (IDesignFace)Wrap(Through, f)).ToList();
    }

    public class DesignCurveGeneral : Occurrence, IDesignCurve
    {
        public DesignCurve Master => (DesignCurve)MasterObject;
        public ITrimmedCurve Shape
        {
            get => Curves.Transform(Master.Shape, TransformToMaster.Inverse);
            set => Master.Shape = Curves.Transform(value, TransformToMaster);
        }
        public Layer Layer { get => Master.Layer; set => Master.Layer = value; }
        public void Transform(Matrix trans) => Master.Transform(TransformToMaster * trans * TransformToMaster.Inverse);
    }

    public class CoordinateSystemGeneral : Occurrence, ICoordinateSystem
    {
        public CoordinateSystem Master => (CoordinateSystem)MasterObject;
        public Frame Frame => TransformToMaster.Inverse * Master.Frame;
    }

    public class CylindricalBendGeneral : Occurrence, ICylindricalBend
    {
        public double InnerRadius => ((CylindricalBend)MasterObject).InnerRadius;
    }

    public class SheetMetalFormGeneral : Occurrence, ISheetMetalForm { }

    public class DatumPlaneGeneral : Occurrence, IDatumPlane
    {
        public DatumPlane Master => (DatumPlane)MasterObject;
        public DatumPlaneShape Shape => new DatumPlaneShape(TransformToMaster.Inverse * Master.Shape.Geometry);
    }

    #endregion
}

