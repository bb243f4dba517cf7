// Stand-in for NX: not NX. The session: loads the model (Session.Load), answers the calls the
// plug-in makes, writes the changed model back (Session.Save). The listing window and NX message
// boxes print to standard output.
using System;
using System.Linq;
using System.Xml.Linq;
using NXOpen.Assemblies;

namespace NXOpen
{
    public class Session
    {
        public enum MarkVisibility { Visible }
        public enum LibraryUnloadOption { Immediately, AtTermination }
        public struct UndoMarkId { }

        internal static Session theSession;
        public static Session GetSession()
        {
            if (Model.Doc == null) throw new NXException("No session loaded");
            return theSession ?? (theSession = new Session());
        }

        /// <summary>Host side: loads a session file.</summary>
        public static void Load(string path) => Model.Load(path);
        /// <summary>Host side: writes the session with all changes.</summary>
        public static void Save(string path)
        {
            History.WriteBack();
            Model.Doc.Save(path);
        }

        public PartCollection Parts { get; } = new PartCollection();
        public Update UpdateManager { get; } = new Update();
        public ListingWindow ListingWindow { get; } = new ListingWindow();
        public PDM.PDMSession PdmSession { get; } = new PDM.PDMSession();
        public PDM.PdmSearchManager PdmSearchManager { get; } = new PDM.PdmSearchManager();
        /// <summary>
        /// This stub returns an empty mark and records nothing, unlike NX, where the call sets an
        /// undo mark the session can roll back to.
        /// </summary>
        public UndoMarkId SetUndoMark(MarkVisibility visibility, string name) => new UndoMarkId();
    }

    public class PartCollection
    {
        static Part Named(string attr)
        {
            var pe = Model.PartElement(Model.Str(Model.Root, attr));
            return pe == null ? null : Part.Of(pe);
        }
        public Part Work => Named("work");
        public Part Display => Named("display") ?? Work;
        /// <summary>
        /// Always null in this stub, unlike NX, which gives the work component when the work part
        /// is a component of the displayed assembly.
        /// </summary>
        public Component WorkComponent => null;

        public BasePart FindObject(string name)
        {
            var pe = Model.PartElement(name);
            if (pe == null) throw new NXException("No object found with this name: " + name);
            return Part.Of(pe);
        }

        /// <summary>Opens a managed part "@DB/id/rev" from the model's Teamcenter items.</summary>
        public BasePart OpenBase(string name, out PartLoadStatus status)
        {
            status = PartLoadStatus.Ok;
            var pe = Model.PartElement(name);
            if (pe != null) return Part.Of(pe);
            if (!Model.SplitDbName(name, out var id, out var rev) || Model.Item(id)?.Elements("rev").Any(r => Model.Str(r, "id") == rev) != true)
                throw new NXException("File not found: " + name);
            var item = Model.Item(id);
            pe = new XElement("part", new XAttribute("name", name),
                Attr("DB_PART_NO", id), Attr("DB_PART_REV", rev), Attr("DB_PART_NAME", Model.Str(item, "name", "")),
                Attr("DB_PART_DESC", Model.Str(item, "desc", "")), Attr("DB_PART_TYPE", Model.Str(item, "type", "Item")));
            Model.Root.Add(pe);
            PDM.Tc.Refresh(Part.Of(pe));
            return Part.Of(pe);
        }
        static XElement Attr(string t, string v) => new XElement("attr", new XAttribute("title", t), new XAttribute("value", v));

        public void SetDisplay(Part part, bool a, bool b, out PartLoadStatus status)
        {
            status = PartLoadStatus.Ok;
            Model.Root.SetAttributeValue("display", part.Name);
        }

        /// <summary>
        /// Ignores the component and changes nothing, unlike NX, which makes it the work component.
        /// </summary>
        public void SetWorkComponent(Component c, out PartLoadStatus status) { status = PartLoadStatus.Ok; }
    }

    public class ListingWindow
    {
        public bool IsOpen { get; private set; }
        public void Open() { IsOpen = true; }
        public void WriteLine(string s) { Console.WriteLine(s); }
    }

    public class NXMessageBox
    {
        public enum DialogType { Error, Information }
        public int Show(string title, DialogType type, string message)
        {
            // Prints a line and returns 1 without showing a dialog, unlike NX, which shows a modal
            // message box.
            Console.WriteLine("[" + type + "] " + title + ": " + message);
            return 1;
        }
    }

    public class Selection
    {
        /// <summary>The components named in the session's select="path;path" (paths from the work part's root).</summary>
        TaggedObject[] Selected
        {
            get
            {
                var root = Session.GetSession().Parts.Work?.ComponentAssembly.RootComponent;
                var s = Model.Str(Model.Root, "select", "");
                return s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => (TaggedObject)root.Find(p.Trim())).ToArray();
            }
        }
        public int GetNumSelectedObjects() => Selected.Length;
        public TaggedObject GetSelectedTaggedObject(int index) => Selected[index];
    }

    public class UI
    {
        internal static UI theUI;
        public static UI GetUI() => theUI ?? (theUI = new UI());
        public Selection SelectionManager { get; } = new Selection();
        public NXMessageBox NXMessageBox { get; } = new NXMessageBox();
    }
}

namespace NXOpen.Utilities
{
    public static class NXObjectManager
    {
        public static TaggedObject Get(Tag tag) => Model.Find(tag);
        public static TaggedObject GetObjectFromUInt(uint tag) => Model.Find((Tag)tag);
    }
}

namespace NXOpenUI
{
    public static class NXInputBox
    {
        /// <summary>Answers with the session's input="..." when given, else asks on screen.</summary>
        public static string GetInputString(string prompt, string caption)
        {
            var scripted = (string)NXOpen.Model.Root.Attribute("input");
            if (scripted != null) return scripted;
            using (var f = new System.Windows.Forms.Form { Text = caption, Width = 300, Height = 120 })
            {
                var box = new System.Windows.Forms.TextBox { Dock = System.Windows.Forms.DockStyle.Top };
                var ok = new System.Windows.Forms.Button { Text = prompt, Dock = System.Windows.Forms.DockStyle.Bottom, DialogResult = System.Windows.Forms.DialogResult.OK };
                f.Controls.Add(box);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                return f.ShowDialog() == System.Windows.Forms.DialogResult.OK ? box.Text : "";
            }
        }
    }
}
