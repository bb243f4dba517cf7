// Stand-in for NX: not NX. The managed side of the native bridge (stubs/native/nxbridge.c): the
// callbacks that answer the plug-in's DllImports of NX's native libraries from the session model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using NXOpen.PDM;

namespace NXOpen
{
    /// <summary>
    /// Native-library calls are answered from the XML session model instead of NX, through managed
    /// callbacks handed to the bridge library in array order, so each callback's index is its slot
    /// there. Register runs once per process; the callbacks are kept in a static list so they stay
    /// alive while native code holds their pointers. Where the bridge library is missing,
    /// registration is skipped without error and no callback is reached.
    /// </summary>
    internal static class Bridge
    {
        [DllImport("libnxbridge.so")]
        static extern void nxbridge_register(int index, IntPtr fn);

        delegate void SetAttr(Tag part, string name, string value);
        delegate void SetModified(Tag part);
        delegate IntPtr PointerOfTag(Tag tag);
        delegate IntPtr RootObject(IntPtr pointer);
        delegate int CreateContainer(string name, string desc, out Tag tag);
        delegate int DeleteContainer(Tag tag);
        delegate void DefaultDetails(out int count, out IntPtr tags, out IntPtr names);
        delegate int PdiTags(Tag part, out Tag item, out Tag rev);
        delegate int PropString(Tag obj, string name, out IntPtr value);
        delegate int PropLogical(Tag obj, string name, out byte value);
        delegate int SetProp(Tag obj, string name, string value);

        static readonly List<Delegate> keep = new List<Delegate>();
        static bool registered;

        public static void Register()
        {
            if (registered) return;
            registered = true;
            Delegate[] callbacks =
            {
                new SetAttr((p, n, v) => UF.UFSession.Get<Part>(p).SetUserAttribute(n, -1, v, Update.Option.Now)),
                new SetModified(p => UF.UFSession.Get<Part>(p).El.SetAttributeValue("modified", "1")),
                new PointerOfTag(t => History.PointerOf(UF.UFSession.Get<Part>(t))),
                new RootObject(History.RootOf),
                new CreateContainer(NewFolder),
                new DeleteContainer(t => { UF.UFSession.Get<TcObject>(t).El.Remove(); return 0; }),
                new DefaultDetails(Details),
                new PdiTags(PdiTagsOf),
                new PropString(PropStr),
                new PropLogical((Tag o, string n, out byte v) => { v = 0; var p = Prop(o, n); if (p == null) return 1; v = (byte)(Model.Bool(p, "value") ? 1 : 0); return 0; }),
                new SetProp(WriteProp),
            };
            keep.AddRange(callbacks);
            try
            {
                for (int i = 0; i < callbacks.Length; i++) nxbridge_register(i, Marshal.GetFunctionPointerForDelegate(callbacks[i]));
            }
            catch (DllNotFoundException) { }
        }

        static int NewFolder(string name, string desc, out Tag tag)
        {
            var el = new XElement("folder", new XAttribute("name", name), new XAttribute("desc", desc ?? ""));
            new XElement("unattached", el);
            tag = TcObject.Of(el).Tag;
            return 0;
        }

        /// <summary>The home folder, then each folder down to the default one.</summary>
        static List<XElement> DefaultPath()
        {
            var path = new List<XElement> { Tc.Home };
            foreach (var n in Model.Str(Model.Tc, "default", "").Split(':').Skip(1))
            {
                var f = path.Last().Elements("folder").FirstOrDefault(x => Model.Str(x, "name") == n);
                if (f == null) break;
                path.Add(f);
            }
            return path;
        }

        static void Details(out int count, out IntPtr tags, out IntPtr names)
        {
            var path = DefaultPath();
            count = path.Count;
            tags = Marshal.AllocHGlobal(4 * count);
            names = Marshal.AllocHGlobal(IntPtr.Size * count);
            for (int i = 0; i < count; i++)
            {
                Marshal.WriteInt32(tags, 4 * i, (int)TcObject.Of(path[i]).Tag);
                Marshal.WriteIntPtr(names, IntPtr.Size * i, Marshal.StringToHGlobalAnsi(Model.Str(path[i], "name", "")));
            }
        }

        static int PdiTagsOf(Tag part, out Tag item, out Tag rev)
        {
            item = rev = Tag.Null;
            var r = Tc.RevOfPart(UF.UFSession.Get<Part>(part));
            if (r == null) return 0;
            item = TcObject.Of(r.Parent).Tag;
            rev = TcObject.Of(r).Tag;
            return 0;
        }

        static XElement Prop(Tag obj, string name) => (Model.Find(obj) as TcObject)?.El.Elements("prop").FirstOrDefault(p => Model.Str(p, "name") == name);

        static int PropStr(Tag obj, string name, out IntPtr value)
        {
            value = IntPtr.Zero;
            var p = Prop(obj, name);
            if (p == null) return 1;
            value = Marshal.StringToHGlobalAnsi(Model.Str(p, "value", ""));
            return 0;
        }

        /// <summary>Refused (non-zero) where the revision is not modifiable.</summary>
        static int WriteProp(Tag obj, string name, string value)
        {
            var rev = (Model.Find(obj) as TcObject)?.El;
            if (rev == null || rev.Name != "rev") return 1;
            var mod = Prop(obj, "is_modifiable");
            if (mod != null && !Model.Bool(mod, "value")) return 2;
            var p = Prop(obj, name);
            if (p == null) rev.Add(p = new XElement("prop", new XAttribute("name", name)));
            p.SetAttributeValue("value", value);
            return 0;
        }
    }

    /// <summary>
    /// Part history in native memory, in the layouts NX keeps it: the part's pointer leads to its
    /// root object, whose first field heads a list of program nodes (Anode), each with a list of
    /// records (Bnode); names are Nxstrings with their characters inline. Save writes back what is left.
    /// </summary>
    internal static class History
    {
        const int Ptrs = 24; // U1, U2, U3
        static readonly Dictionary<IntPtr, IntPtr> rootOf = new Dictionary<IntPtr, IntPtr>();
        static readonly Dictionary<Part, IntPtr> pointerOf = new Dictionary<Part, IntPtr>();

        static IntPtr Alloc(int size)
        {
            var p = Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++) Marshal.WriteByte(p, i, 0);
            return p;
        }

        static IntPtr NxString(string s)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(s ?? "");
            var p = Alloc(Ptrs + 4 + bytes.Length + 1);
            Marshal.Copy(bytes, 0, p + Ptrs + 4, bytes.Length);
            return p;
        }

        public static IntPtr PointerOf(Part part)
        {
            if (pointerOf.TryGetValue(part, out var obj)) return obj;
            IntPtr root = Alloc(IntPtr.Size), last = IntPtr.Zero;
            foreach (var h in part.El.Elements("history"))
            {
                var a = Alloc(Ptrs + 24);
                Marshal.WriteIntPtr(a, Ptrs, NxString(Model.Str(h, "program")));
                IntPtr lastB = IntPtr.Zero;
                foreach (var r in h.Elements("record"))
                {
                    var b = Alloc(Ptrs + 32);
                    Marshal.WriteIntPtr(b, Ptrs, NxString(Model.Str(r, "user")));
                    Marshal.WriteInt32(b, Ptrs + 16, (int)Model.Num(r, "time"));
                    Marshal.WriteInt16(b, Ptrs + 28, (short)Model.Num(r, "version"));
                    Marshal.WriteInt16(b, Ptrs + 30, (short)Model.Num(r, "machine"));
                    Marshal.WriteIntPtr(lastB == IntPtr.Zero ? a + Ptrs + 16 : lastB + Ptrs + 8, b);
                    lastB = b;
                }
                Marshal.WriteIntPtr(last == IntPtr.Zero ? root : last + Ptrs + 8, a);
                last = a;
            }
            obj = Alloc(IntPtr.Size);
            rootOf[obj] = root;
            return pointerOf[part] = obj;
        }

        public static IntPtr RootOf(IntPtr pointer) => rootOf[pointer];

        static string Read(IntPtr nxString) => Marshal.PtrToStringAnsi(nxString + Ptrs + 4);

        public static void WriteBack()
        {
            foreach (var kv in pointerOf)
            {
                if (kv.Key.El.Parent == null) continue;
                kv.Key.El.Elements("history").Remove();
                for (var a = Marshal.ReadIntPtr(rootOf[kv.Value]); a != IntPtr.Zero; a = Marshal.ReadIntPtr(a + Ptrs + 8))
                {
                    var h = new XElement("history", new XAttribute("program", Read(Marshal.ReadIntPtr(a + Ptrs))));
                    for (var b = Marshal.ReadIntPtr(a + Ptrs + 16); b != IntPtr.Zero; b = Marshal.ReadIntPtr(b + Ptrs + 8))
                        h.Add(new XElement("record", new XAttribute("user", Read(Marshal.ReadIntPtr(b + Ptrs))), new XAttribute("time", Marshal.ReadInt32(b + Ptrs + 16)),
                            new XAttribute("version", Marshal.ReadInt16(b + Ptrs + 28)), new XAttribute("machine", Marshal.ReadInt16(b + Ptrs + 30))));
                    kv.Key.El.Add(h);
                }
            }
        }

        public static void Clear()
        {
            pointerOf.Clear();
            rootOf.Clear();
        }
    }
}
