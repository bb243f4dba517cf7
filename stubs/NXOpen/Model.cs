// Stand-in for NX: not NX. The session model that the NXOpen stand-in answers from: a plain XML
// file (README.md shows the format) loaded by Session.Load, kept live, changed by the API calls
// the plug-in makes and written back by Session.Save. No geometry kernel, no renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace NXOpen
{
    public enum Tag : uint { Null = 0 }

    public class NXException : Exception
    {
        public NXException(string message) : base(message) { }
    }

    internal static class Model
    {
        public static XDocument Doc;
        public static XElement Root => Doc.Root;
        static uint lastTag;
        static readonly Dictionary<Tag, TaggedObject> byTag = new Dictionary<Tag, TaggedObject>();
        static readonly Dictionary<object, TaggedObject> byKey = new Dictionary<object, TaggedObject>();

        public static void Load(string path)
        {
            Doc = XDocument.Load(path);
            byTag.Clear();
            byKey.Clear();
            History.Clear();
            Session.theSession = null;
            Bridge.Register();
            UI.theUI = null;
        }

        public static Tag Register(TaggedObject o)
        {
            Tag t = (Tag)(++lastTag);
            byTag[t] = o;
            return t;
        }

        public static TaggedObject Find(Tag t) => byTag.TryGetValue(t, out var o) ? o : null;

        /// <summary>One wrapper object per element (or per key), so a tag stays the same.</summary>
        public static T Get<T>(object key, Func<T> make) where T : TaggedObject
        {
            if (key == null) return null;
            if (!byKey.TryGetValue(key, out var o)) byKey[key] = o = make();
            return (T)o;
        }

        public static string Str(XElement e, string name, string def = null) => (string)e?.Attribute(name) ?? def;
        public static bool Bool(XElement e, string name) { var s = Str(e, name, "0"); return s == "1" || s == "true"; }
        public static double Num(XElement e, string name, double def = 0) { var s = Str(e, name); return s == null ? def : double.Parse(s, CultureInfo.InvariantCulture); }
        public static double[] Nums(XElement e, string name, params double[] def)
        {
            var s = Str(e, name);
            return s == null ? (double[])def.Clone() : s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        }
        public static string Fmt(params double[] v) => string.Join(" ", v.Select(x => x.ToString("R", CultureInfo.InvariantCulture)));

        public static XElement PartElement(string name) => Root.Elements("part").FirstOrDefault(p => Str(p, "name") == name);
        public static XElement Tc { get { var t = Root.Element("tc"); if (t == null) Root.Add(t = new XElement("tc")); return t; } }
        public static XElement Item(string id) => Tc.Elements("item").FirstOrDefault(i => Str(i, "id") == id);

        /// <summary>"@DB/id/rev" of a managed part, split.</summary>
        public static bool SplitDbName(string name, out string id, out string rev)
        {
            id = rev = null;
            if (name == null || !name.StartsWith("@DB/")) return false;
            var s = name.Substring(4).Split('/');
            id = s[0];
            rev = s.Length > 1 ? s[1] : "A";
            return true;
        }
    }
}
