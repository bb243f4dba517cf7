// Stand-in for NX's user function (UF) API: not NX. Matrix calls compute for real; the others
// answer from the session model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NXOpen.Assemblies;
using NXOpen.Annotations;
using NXOpen.PDM;

namespace NXOpen.UF
{
    public static class UFConstants
    {
        public const int UF_solid_type = 70;
        public const int UF_solid_body_subtype = 0;
        public const int UF_component_type = 63;
    }

    public class UFSession
    {
        static UFSession theUFSession;
        public static UFSession GetUFSession()
        {
            Session.GetSession();
            return theUFSession ?? (theUFSession = new UFSession());
        }
        public UFAssem Assem { get; } = new UFAssem();
        public UFDraw Draw { get; } = new UFDraw();
        public UFDrf Drf { get; } = new UFDrf();
        public UFModl Modl { get; } = new UFModl();
        public UFMtx3 Mtx3 { get; } = new UFMtx3();
        public UFMtx4 Mtx4 { get; } = new UFMtx4();
        public UFObj Obj { get; } = new UFObj();
        public UFPart Part { get; } = new UFPart();
        public UFPatt Patt { get; } = new UFPatt();
        public UFUf UF { get; } = new UFUf();
        public UFUgmgr Ugmgr { get; } = new UFUgmgr();
        public UFView View { get; } = new UFView();

        internal static T Get<T>(Tag t) where T : class => Model.Find(t) as T ?? throw new NXException("Invalid object tag " + (uint)t);

        /// <summary>Cycling: the object after prev in the list, or Null.</summary>
        internal static Tag Next(IEnumerable<TaggedObject> objs, Tag prev)
        {
            var tags = objs.Select(o => o.Tag).ToList();
            if (prev != Tag.Null && !tags.Contains(prev)) return Tag.Null;
            int i = prev == Tag.Null ? 0 : tags.IndexOf(prev) + 1;
            return i < tags.Count ? tags[i] : Tag.Null;
        }
    }

    public class UFAssem
    {
        public Tag CycleEntsInPartOcc(Tag partOcc, Tag prev)
        {
            var c = UFSession.Get<Component>(partOcc);
            return UFSession.Next(c.OccurrenceBodies.SelectMany(b => b.GetFaces()), prev);
        }

        /// <summary>Bodies of the component's part, then its child components.</summary>
        public void CycleObjsInComp(Tag comp, ref Tag next)
        {
            var c = UFSession.Get<Component>(comp);
            next = UFSession.Next(c.OccurrenceBodies.Cast<TaggedObject>().Concat(c.GetChildren()), next);
        }

        public void AskParentComponent(Tag occ, out Tag parent)
        {
            var o = Model.Find(occ);
            var p = o is Face f ? f.Owner : o is Body b ? b.Owner : (o as Component)?.Parent;
            parent = p?.Tag ?? Tag.Null;
        }

        public Tag AskInstOfPartOcc(Tag occ) => Instance.Of(UFSession.Get<Component>(occ).Def).Tag;

        public Tag AskPartOccOfInst(Tag parentOcc, Tag inst)
        {
            var parent = UFSession.Get<Component>(parentOcc);
            var def = UFSession.Get<Instance>(inst).Def;
            return parent.GetChildren().FirstOrDefault(c => c.Def == def)?.Tag ?? Tag.Null;
        }
    }

    public class UFDraw
    {
        public void AskViewScale(Tag view, out Tag scaleTag, out double scale)
        {
            scaleTag = Tag.Null;
            scale = UFSession.Get<Drawings.DraftingView>(view).Scale;
        }
    }

    public class UFDrf
    {
        public void AskOrigin(Tag annotation, double[] origin)
        {
            var p = UFSession.Get<Annotation>(annotation).AnnotationOrigin;
            origin[0] = p.X; origin[1] = p.Y; origin[2] = p.Z;
        }
        public void SetOrigin(Tag annotation, double[] origin) => UFSession.Get<Annotation>(annotation).AnnotationOrigin = new Point3d(origin[0], origin[1], origin[2]);
    }

    public class UFModl
    {
        public enum DensityUnits { UFPModlGramsPerCubicCentimeter }

        public void AskBoundingBox(Tag body, double[] box)
        {
            var b = UFSession.Get<Body>(body).Box();
            Array.Copy(b, box, 6);
        }

        public void AskFaceData(Tag face, out int type, double[] point, double[] dir, double[] box, out double radius, out double radData, out int normDir)
        {
            var f = UFSession.Get<Face>(face);
            // Only type and radius come from the face here. Point, dir and box are left as given,
            // radData is always 0, and every face that is not cylindrical gets 22. NX instead
            // fills all of them from the face's geometry and gives each face kind its own type
            // code.
            type = f.SolidFaceType == Face.FaceType.Cylindrical ? 16 : 22;
            radius = f.Radius;
            radData = 0;
            normDir = 1;
        }

        /// <summary>g/cm^3, kept as kg/m^3.</summary>
        public void SetBodyDensity(Tag body, DensityUnits units, double density) => UFSession.Get<Body>(body).Density = density * 1000;
    }

    /// <summary>3x3 matrices, row-major.</summary>
    public class UFMtx3
    {
        public void Transpose(double[] m, double[] t)
        {
            var c = (double[])m.Clone();
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) t[i * 3 + j] = c[j * 3 + i];
        }
        public void Multiply(double[] a, double[] b, double[] r)
        {
            var c = new double[9];
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) for (int k = 0; k < 3; k++) c[i * 3 + j] += a[i * 3 + k] * b[k * 3 + j];
            Array.Copy(c, r, 9);
        }
        public void Mtx4(double[] m3, double[] m4)
        {
            Array.Clear(m4, 0, 16);
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) m4[i * 4 + j] = m3[i * 3 + j];
            m4[15] = 1;
        }
    }

    /// <summary>4x4 matrices, row-major, translation in the last column.</summary>
    public class UFMtx4
    {
        public void Vec3Multiply(double[] v, double[] m, double[] r)
        {
            var c = new double[3];
            for (int i = 0; i < 3; i++) c[i] = m[i * 4] * v[0] + m[i * 4 + 1] * v[1] + m[i * 4 + 2] * v[2] + m[i * 4 + 3];
            Array.Copy(c, r, 3);
        }

        /// <summary>Gauss-Jordan inverse.</summary>
        public void Invert(double[] m, double[] inv)
        {
            var a = (double[])m.Clone();
            var r = new double[16];
            for (int i = 0; i < 4; i++) r[i * 5] = 1;
            for (int c = 0; c < 4; c++)
            {
                int p = Enumerable.Range(c, 4 - c).OrderByDescending(i => Math.Abs(a[i * 4 + c])).First();
                if (Math.Abs(a[p * 4 + c]) < 1e-12) throw new NXException("Matrix is singular");
                for (int j = 0; j < 4; j++) { Swap(a, p * 4 + j, c * 4 + j); Swap(r, p * 4 + j, c * 4 + j); }
                double d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i * 4 + c];
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            Array.Copy(r, inv, 16);
        }
        static void Swap(double[] a, int i, int j) { var t = a[i]; a[i] = a[j]; a[j] = t; }

        public void EditTranslation(double[] m, double[] translation)
        {
            m[3] = translation[0]; m[7] = translation[1]; m[11] = translation[2];
        }
    }

    public class UFObj
    {
        public struct DispProps
        {
            public int blank_status;
        }

        public void AskTypeAndSubtype(Tag obj, out int type, out int subtype)
        {
            var o = Model.Find(obj);
            // Objects other than bodies, components and annotations get type and subtype 0 in this
            // stub, unlike NX, which reports each object's own type.
            type = subtype = 0;
            if (o is Body) { type = UFConstants.UF_solid_type; subtype = UFConstants.UF_solid_body_subtype; }
            else if (o is Component) { type = UFConstants.UF_component_type; subtype = 1; }
            else if (o is Annotation) { type = 25; subtype = o is Note ? 1 : o is Label ? 2 : 4; }
        }

        public void AskDisplayProperties(Tag obj, out DispProps props) => props = new DispProps { blank_status = ((NXObject)UFSession.Get<NXObject>(obj)).IsBlanked ? 1 : 0 };
        public void AskName(Tag obj, out string name) => name = UFSession.Get<NXObject>(obj).Name;
        public void DeleteObject(Tag obj) => UFSession.Get<NXObject>(obj).El.Remove();
    }

    public class UFPart
    {
        public void Close(Tag part, int scope, int mode) => UFSession.Get<Part>(part).El.Remove();
    }

    public class UFPatt
    {
        /// <summary>Imports the pattern part named by "PN=<id> PRN=<rev>" into the current drawing sheet.</summary>
        public void Import(string name, string view, int scale, double[] transform, out Tag pattern)
        {
            var m = System.Text.RegularExpressions.Regex.Match(name, @"PN=(\S+) PRN=(\S+)");
            if (!m.Success || Tc.Rev(m.Groups[1].Value, m.Groups[2].Value) == null) throw new NXException("Pattern part not found: " + name);
            var sheet = Session.GetSession().Parts.Work.DrawingSheets.CurrentDrawingSheet ?? throw new NXException("No current drawing sheet");
            var el = new XElement("pattern", new XAttribute("part", m.Groups[1].Value), new XAttribute("rev", m.Groups[2].Value));
            sheet.El.Add(el);
            pattern = TcObject.Of(el).Tag;
        }
    }

    public class UFUf
    {
        public void IsUgmanagerActive(out bool active) => active = Model.Bool(Model.Root, "ugmgr");
        /// <summary>
        /// Only prints the name in this stub, unlike NX, which unloads the library.
        /// </summary>
        public void UnloadLibrary(string name) => Console.WriteLine("[unload] " + name);
    }

    public class UFView
    {
        public enum CycleObjectsEnum { AllObjects }
        public void CycleObjects(Tag view, CycleObjectsEnum which, ref Tag obj)
        {
            var sheet = UFSession.Get<View>(view).El;
            // This stub cycles only notes, labels and ID symbols, unlike NX, which also returns
            // the view's other objects.
            obj = UFSession.Next(sheet.Elements().Where(e => e.Name == "note" || e.Name == "label" || e.Name == "idsymbol").Select(Annotation.Of), obj);
        }
    }

    public class UFUgmgr
    {
        public enum ObjectType { FOLDER, OTHER }

        public void AskPartTag(string id, out Tag part)
        {
            var item = Model.Item(id) ?? throw new NXException("Item not found: " + id);
            part = TcObject.Of(item).Tag;
        }

        public void AskPartNameDesc(Tag part, out string name, out string desc)
        {
            var item = UFSession.Get<TcObject>(part).Item;
            name = Model.Str(item, "name", "");
            desc = Model.Str(item, "desc", "");
        }

        public void SetPartNameDesc(Tag part, string name, string desc)
        {
            var item = UFSession.Get<TcObject>(part).Item;
            item.SetAttributeValue("name", name);
            item.SetAttributeValue("desc", desc);
        }

        public void AskExportDirectory(Tag part, out string dir)
        {
            var rev = Tc.RevOfPart(UFSession.Get<Part>(part)) ?? throw new NXException("Not a managed part");
            dir = Model.Str(rev, "exportdir") ?? throw new NXException("No export directory");
        }

        public void AskRootFolder(ref Tag folder) => folder = TcObject.Of(Tc.Home).Tag;

        public void ListFolderContents(Tag folder, out int count, out Tag[] objects)
        {
            objects = UFSession.Get<TcObject>(folder).El.Elements()
                .Select(e => e.Name == "itemref" ? Model.Item(Model.Str(e, "id")) : e).Where(e => e != null).Select(e => TcObject.Of(e).Tag).ToArray();
            count = objects.Length;
        }

        public void AskObjectType(Tag obj, out ObjectType type)
        {
            var n = UFSession.Get<TcObject>(obj).El.Name.LocalName;
            type = n == "folder" ? ObjectType.FOLDER : ObjectType.OTHER;
        }

        public void AskFolderName(Tag folder, out string name) => name = Model.Str(UFSession.Get<TcObject>(folder).El, "name", "");

        public void AddToFolder(Tag obj, Tag folder)
        {
            var o = UFSession.Get<TcObject>(obj).El;
            if (o.Name == "item")
                o = new XElement("itemref", new XAttribute("id", Model.Str(o, "id")));
            else
                o.Remove();
            UFSession.Get<TcObject>(folder).El.Add(o);
        }
    }
}
