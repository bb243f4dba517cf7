// Stand-in for NX: not NX. Component occurrences built from the session model's <component>
// elements (name, part, origin, matrix whose rows are the axes, blanked, suppressed, attributes),
// and assembly constraints whose references point at component geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NXOpen.Assemblies
{
    public class ComponentAssembly
    {
        readonly Part part;
        internal ComponentAssembly(Part p) { part = p; }
        public Component RootComponent => part.El.Elements("component").Any() ? Component.RootOf(part) : null;
        public Positioning.ComponentPositioner Positioner => new Positioning.ComponentPositioner(part);
    }

    public class Component : DisplayableObject
    {
        readonly Component parent;
        readonly Part prototype;
        internal readonly XElement Def;

        Component(Component parent, XElement def, Part prototype) : base(def ?? prototype.El)
        {
            this.parent = parent;
            Def = def;
            this.prototype = prototype;
        }

        internal static Component RootOf(Part p) => Model.Get(Tuple.Create((Component)null, p.El), () => new Component(null, null, p));
        internal static Component Of(Component parent, XElement def) => Model.Get(Tuple.Create(parent, def), () =>
        {
            var pe = Model.PartElement(Model.Str(def, "part"));
            if (pe == null) throw new NXException("Part not loaded: " + Model.Str(def, "part"));
            return new Component(parent, def, Part.Of(pe));
        });

        internal override NXObject AttributeFallback => Def == null ? null : prototype;
        public override string Name => Def == null ? prototype.Name : Model.Str(Def, "name", "");
        public string DisplayName => Name;
        public override bool IsBlanked => Def != null && Model.Bool(Def, "blanked");
        public bool IsSuppressed => Def != null && Model.Bool(Def, "suppressed");
        public BasePart Prototype => prototype;
        public Component Parent => parent;
        public Component OwningComponent => parent;
        public Component[] GetChildren() => prototype.El.Elements("component").Select(d => Of(this, d)).ToArray();

        internal string Path => parent == null ? "" : (parent.parent == null ? "" : parent.Path + "/") + Name;
        internal Component Find(string path)
        {
            var c = this;
            foreach (var n in path.Split('/'))
                c = c.GetChildren().FirstOrDefault(x => x.Name == n) ?? throw new NXException("No component " + path);
            return c;
        }

        /// <summary>A point in this component's part coordinates, in the coordinates of the root's part.</summary>
        internal double[] ToAbsolute(double[] p)
        {
            if (Def == null) return p;
            var o = Model.Nums(Def, "origin", 0, 0, 0);
            var m = Model.Nums(Def, "matrix", 1, 0, 0, 0, 1, 0, 0, 0, 1);
            var q = new double[3];
            for (int k = 0; k < 3; k++) q[k] = o[k] + p[0] * m[k] + p[1] * m[3 + k] + p[2] * m[6 + k];
            return parent.ToAbsolute(q);
        }

        public void GetPosition(ref Point3d origin, ref Matrix3x3 orientation)
        {
            var o = ToAbsolute(new double[3]);
            Func<double, double, double, double[]> axis = (x, y, z) => { var a = ToAbsolute(new[] { x, y, z }); return new[] { a[0] - o[0], a[1] - o[1], a[2] - o[2] }; };
            var X = axis(1, 0, 0); var Y = axis(0, 1, 0); var Z = axis(0, 0, 1);
            origin = new Point3d(o[0], o[1], o[2]);
            orientation = new Matrix3x3 { Xx = X[0], Xy = X[1], Xz = X[2], Yx = Y[0], Yy = Y[1], Yz = Y[2], Zx = Z[0], Zy = Z[1], Zz = Z[2] };
        }

        internal IEnumerable<Body> OccurrenceBodies => prototype.El.Elements("body").Select(b => Body.Of(b, this));

        /// <summary>The occurrence in this component of a body or face of its prototype part.</summary>
        public NXObject FindOccurrence(NXObject proto)
        {
            if (proto is Face f && f.Owner == null && f.El.Parent.Parent == prototype.El) return Face.Of(f.El, this);
            if (proto is Body b && b.Owner == null && b.El.Parent == prototype.El) return Body.Of(b.El, this);
            return null;
        }
    }

    /// <summary>A component's definition in its parent part, which NX calls the instance.</summary>
    internal class Instance : TaggedObject
    {
        public readonly XElement Def;
        Instance(XElement def) { Def = def; }
        public static Instance Of(XElement def) => Model.Get(Tuple.Create("inst", def), () => new Instance(def));
    }
}

namespace NXOpen.Positioning
{
    using NXOpen.Assemblies;

    public class ComponentPositioner
    {
        readonly Part part;
        internal ComponentPositioner(Part p) { part = p; }
        public Constraint[] Constraints => part.El.Elements("constraint").Select(c => Model.Get(c, () => new Constraint(part, c))).ToArray();
    }

    public class Constraint : NXObject
    {
        internal readonly Part Part;
        internal Constraint(Part p, XElement el) : base(el) { Part = p; }
        public ConstraintReference[] GetReferences() => El.Elements("ref").Select(r => Model.Get(r, () => new ConstraintReference(this, r))).ToArray();

        /// <summary>
        /// This stub stores only the movable component and the geometry and ignores
        /// usesGeometryAxis, reverse and usesPortRotate, which NX applies to the reference.
        /// </summary>
        public void EditConstraintReference(ConstraintReference reference, NXObject movableObject, NXObject geometry, bool usesGeometryAxis, bool reverse, bool usesPortRotate)
        {
            reference.El.SetAttributeValue("movable", ((Component)movableObject).Path);
            ConstraintReference.Write(reference.El, geometry);
        }
    }

    /// <summary>
    /// A reference: movable="top component path", component="path of the geometry's component",
    /// and body="i" face="j" (indexes in that component's part) when it is a face, not the component.
    /// </summary>
    public class ConstraintReference : NXObject
    {
        readonly Constraint con;
        internal ConstraintReference(Constraint c, XElement el) : base(el) { con = c; }
        Component Root => Component.RootOf(con.Part);
        public NXObject GetMovableObject() => Root.Find(Model.Str(El, "movable"));

        public NXObject GetGeometry()
        {
            var comp = Root.Find(Model.Str(El, "component"));
            var proto = GetPrototypeGeometry();
            return proto == null ? (NXObject)comp : comp.FindOccurrence(proto);
        }

        public NXObject GetPrototypeGeometry()
        {
            if (Model.Str(El, "face") == null) return null;
            var comp = Root.Find(Model.Str(El, "component"));
            var body = ((Part)comp.Prototype).El.Elements("body").ElementAt((int)Model.Num(El, "body"));
            return Face.Of(body.Elements("face").ElementAt((int)Model.Num(El, "face")), null);
        }

        internal static void Write(XElement el, NXObject geometry)
        {
            if (geometry is Component c)
            {
                el.SetAttributeValue("component", c.Path);
                el.SetAttributeValue("body", null);
                el.SetAttributeValue("face", null);
                return;
            }
            var f = (Face)geometry;
            var body = f.El.Parent;
            el.SetAttributeValue("component", f.Owner.Path);
            el.SetAttributeValue("body", body.Parent.Elements("body").ToList().IndexOf(body));
            el.SetAttributeValue("face", body.Elements("face").ToList().IndexOf(f.El));
        }

        /// <summary>
        /// Always false in this stub, whereas NX reports the flag stored on the reference.
        /// </summary>
        public bool GetUsesGeometryAxis() => false;
        /// <summary>
        /// Also fixed at false here, unlike NX, which reports the reference's stored port-rotate
        /// setting.
        /// </summary>
        public bool GetUsePortRotate() => false;
    }
}
