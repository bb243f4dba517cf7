// Stand-in for NX: not NX. Parts, bodies, faces, views and layers of the session model. Volumes,
// densities and boxes are numbers in the session file; there is no geometry kernel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NXOpen.Assemblies;
using NXOpen.Drawings;

namespace NXOpen
{
    /// <summary>
    /// Parts, bodies and faces wrap elements of the session XML, cached through Model.Get, with
    /// bodies and faces keyed also by their owning component. Volume, density and box are stored
    /// numbers. Mass is volume times density, and a component body's box is its eight corners
    /// mapped to absolute coordinates.
    /// </summary>
    public struct Point3d
    {
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    public struct Matrix3x3
    {
        public double Xx, Xy, Xz, Yx, Yy, Yz, Zx, Zy, Zz;
    }

    public enum PartLoadStatus { Ok }

    public class BasePart : DisplayableObject
    {
        public enum SaveComponents { True }
        public enum CloseAfterSave { False }
        internal BasePart(XElement el) : base(el) { }
        public PDM.PdmPart PDMPart => new PDM.PdmPart((Part)this);
        /// <summary>
        /// This only marks the element saved and ignores both arguments; unlike NX, no file is
        /// written.
        /// </summary>
        public void Save(SaveComponents saveComponents, CloseAfterSave close) { El.SetAttributeValue("saved", "1"); }
    }

    public class Part : BasePart
    {
        internal Part(XElement el) : base(el) { }
        internal static Part Of(XElement el) => Model.Get(el, () => new Part(el));

        public override bool IsBlanked => false;
        /// <summary>
        /// Parts always count as fully loaded here, and LoadFully does nothing.
        /// </summary>
        public bool IsFullyLoaded => true;
        public void LoadFully() { }
        public ComponentAssembly ComponentAssembly => new ComponentAssembly(this);
        public Body[] Bodies => El.Elements("body").Select(b => Body.Of(b, null)).ToArray();
        public DrawingSheetCollection DrawingSheets => new DrawingSheetCollection(this);
        public Annotations.AnnotationManager Annotations => new Annotations.AnnotationManager(this);
        public Annotations.NoteCollection Notes => new Annotations.NoteCollection(this);
        public Annotations.LabelCollection Labels => new Annotations.LabelCollection(this);
        public Layer.LayerManager Layers => new Layer.LayerManager();
        public ViewCollection Views => new ViewCollection(this);
        public UnitCollection UnitCollection => new UnitCollection();
        public MeasureManager MeasureManager => new MeasureManager();
    }

    public class Body : DisplayableObject
    {
        internal readonly Component Owner;
        Body(XElement el, Component owner) : base(el) { Owner = owner; }
        internal static Body Of(XElement el, Component owner) => Model.Get(Tuple.Create(el, (object)owner), () => new Body(el, owner));

        public bool IsSolidBody => Model.Str(El, "solid", "1") != "0";
        public override bool IsBlanked => Model.Bool(El, "blanked");
        public Face[] GetFaces() => El.Elements("face").Select(f => Face.Of(f, Owner)).ToArray();
        internal double Volume => Model.Num(El, "volume");
        /// <summary>kg/m^3</summary>
        internal double Density { get => Model.Num(El, "density", 7850); set => El.SetAttributeValue("density", value); }

        /// <summary>The axis-aligned box (minimum then maximum corner) in the display part's coordinates.</summary>
        internal double[] Box()
        {
            var b = Model.Nums(El, "box", 0, 0, 0, 0, 0, 0);
            if (Owner == null) return b;
            var lo = new[] { double.MaxValue, double.MaxValue, double.MaxValue };
            var hi = new[] { double.MinValue, double.MinValue, double.MinValue };
            for (int i = 0; i < 8; i++)
            {
                var p = Owner.ToAbsolute(new[] { b[(i & 1) * 3], b[((i >> 1) & 1) * 3 + 1], b[((i >> 2) & 1) * 3 + 2] });
                for (int k = 0; k < 3; k++) { lo[k] = Math.Min(lo[k], p[k]); hi[k] = Math.Max(hi[k], p[k]); }
            }
            return lo.Concat(hi).ToArray();
        }
    }

    public class Face : DisplayableObject
    {
        public enum FaceType { Planar, Cylindrical }
        internal readonly Component Owner;
        Face(XElement el, Component owner) : base(el) { Owner = owner; }
        internal static Face Of(XElement el, Component owner) => Model.Get(Tuple.Create(el, (object)owner), () => new Face(el, owner));
        public FaceType SolidFaceType => (FaceType)Enum.Parse(typeof(FaceType), Model.Str(El, "type", "planar"), true);
        /// <summary>
        /// Each call makes new Edge objects with new tags, unlike NX, where an edge keeps its tag.
        /// </summary>
        public Edge[] GetEdges() => Enumerable.Range(0, (int)Model.Num(El, "edges")).Select(i => new Edge()).ToArray();
        internal double Radius => Model.Num(El, "radius");
    }

    public class Edge : TaggedObject { }

    public class MeasureBodies : IDisposable
    {
        /// <summary>kg, from each body's volume (mm^3) and density (kg/m^3).</summary>
        public double Mass { get; internal set; }
        /// <summary>mm^3</summary>
        public double Volume { get; internal set; }
        public void Dispose() { }
    }

    public class MeasureManager
    {
        public MeasureBodies NewMassProperties(Unit[] units, double accuracy, Body[] bodies) => new MeasureBodies
        {
            Volume = bodies.Sum(b => b.Volume),
            Mass = bodies.Sum(b => b.Volume * 1e-9 * b.Density),
        };
    }

    public class View : NXObject
    {
        internal View(XElement el) : base(el) { }
        internal static View Of(XElement el) => Model.Get(el, () => el.Name == "view" ? new DraftingView(el) : new View(el));
    }

    public class ViewCollection
    {
        readonly Part part;
        internal ViewCollection(Part p) { part = p; }
        public View WorkView
        {
            get
            {
                var w = part.El.Element("workview");
                if (w == null) part.El.Add(w = new XElement("workview"));
                return View.Of(w);
            }
        }
    }

    public class Layer
    {
        public enum State { Visible, Hidden }
        public struct StateInfo
        {
            public int Layer;
            public State State;
            public StateInfo(int layer, State state) { Layer = layer; State = state; }
        }

        /// <summary>Layer visibility per view, kept as the view's hidden="n n ..." layer numbers; states[i] is layer i + 1.</summary>
        public class LayerManager
        {
            public void GetVisibilitiesInView(View view, out StateInfo[] states)
            {
                var hidden = Model.Nums(view.El, "hidden");
                states = Enumerable.Range(1, 256).Select(n => new StateInfo(n, hidden.Contains(n) ? State.Hidden : State.Visible)).ToArray();
            }

            public void SetObjectsVisibilityOnLayer(View view, StateInfo[] states, bool fitAll)
            {
                // fitAll is ignored.
                view.El.SetAttributeValue("hidden", string.Join(" ", states.Where(s => s.State == State.Hidden).Select(s => s.Layer)));
            }
        }
    }
}
