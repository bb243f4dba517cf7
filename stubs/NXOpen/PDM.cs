// Stand-in for NX's Teamcenter link: not NX, not Teamcenter. Items (<item id= name= desc= type=>
// with <rev id= exportdir=><prop name= value=/></rev>) and folders (<folder name=> holding folders
// and <itemref id=/>) under the session's <tc default=>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace NXOpen.PDM
{
    /// <summary>An item, a revision or a folder of the model's Teamcenter.</summary>
    public class TcObject : NXObject
    {
        internal TcObject(XElement el) : base(el) { }
        internal static TcObject Of(XElement el) => Model.Get(el, () => new TcObject(el));
        internal XElement Item => El.Name == "rev" ? El.Parent : El;
    }

    internal static class Tc
    {
        /// <summary>The user's home folder; every user has one.</summary>
        public static XElement Home
        {
            get
            {
                var home = Model.Tc.Element("folder");
                if (home == null) Model.Tc.Add(home = new XElement("folder", new XAttribute("name", "home")));
                return home;
            }
        }

        public static XElement Rev(string id, string rev) => Model.Item(id)?.Elements("rev").FirstOrDefault(r => Model.Str(r, "id") == rev);

        /// <summary>The revision of a managed part "@DB/id/rev".</summary>
        public static XElement RevOfPart(Part part) => Model.SplitDbName(part.Name, out var id, out var rev) ? Rev(id, rev) : null;

        public static XElement FolderAt(string path)
        {
            var f = Home;
            foreach (var n in path.Split(':').Skip(1))
                f = f?.Elements("folder").FirstOrDefault(x => Model.Str(x, "name") == n);
            return f;
        }

        static readonly Dictionary<string, string> attrOfProp = new Dictionary<string, string> { { "ht7_graphno", "HT7_GRA" }, { "ht7_weight", "HT7_WEI" } };

        /// <summary>Part attributes as Teamcenter shows them: name, description and every revision property.</summary>
        public static void Refresh(Part part)
        {
            var rev = RevOfPart(part);
            if (rev == null) return;
            part.SetUserAttribute("DB_PART_NAME", -1, Model.Str(rev.Parent, "name", ""), Update.Option.Now);
            part.SetUserAttribute("DB_PART_DESC", -1, Model.Str(rev.Parent, "desc", ""), Update.Option.Now);
            foreach (var p in rev.Elements("prop"))
            {
                var name = Model.Str(p, "name");
                if (name == "is_modifiable") continue;
                var plain = name.EndsWith("ITEM") ? name.Substring(0, name.Length - 4) : name;
                part.SetUserAttribute(attrOfProp.TryGetValue(plain, out var t) ? t : plain, -1, Model.Str(p, "value", ""), Update.Option.Now);
            }
        }
    }

    public class DatabaseAttributeManager
    {
        readonly Part part;
        internal DatabaseAttributeManager(Part p) { part = p; }
        public void RefreshAttributes() => Tc.Refresh(part);
    }

    public class PdmPart
    {
        readonly Part part;
        internal PdmPart(Part p) { part = p; }
        public DatabaseAttributeManager NewDatabaseAttributeManager() => new DatabaseAttributeManager(part);
    }

    public class PDMSession
    {
        /// <summary>path is the home folder's name, then folder names, ':' between.</summary>
        public void SetDefaultFolder(string path) => Model.Tc.SetAttributeValue("default", path);
        /// <summary>
        /// The operation type is ignored; every builder does Save As.
        /// </summary>
        public PartOperationBuilder CreateOperationBuilder(PartOperationBuilder.OperationType type) => new PartOperationBuilder();
    }

    public class PdmSearchManager
    {
        public PdmSearch NewPdmSearch() => new PdmSearch();
    }

    public class PdmSearch
    {
        /// <summary>Item ids matching a pattern where '*' stands for any text.</summary>
        public SearchResult Simple(string pattern)
        {
            var re = new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            return new SearchResult(Model.Tc.Elements("item").Select(i => Model.Str(i, "id")).Where(id => re.IsMatch(id)).ToArray());
        }
    }

    public class SearchResult : IDisposable
    {
        readonly string[] ids;
        internal SearchResult(string[] ids) { this.ids = ids; }
        public string[] GetResultItemIds() => ids;
        public void Dispose() { }
    }

    public class ErrorList
    {
        public class ErrorInfo { public string Description; }
        internal readonly List<string> Errors = new List<string>();
        public int Length => Errors.Count;
        public ErrorInfo GetErrorInfo(int index) => new ErrorInfo { Description = Errors[index] };
    }

    public class LogicalObject : NXObject
    {
        internal readonly Part Source;
        internal LogicalObject(Part source) : base(new XElement("logical")) { Source = source; }
        public NXObject[] GetUserAttributeSourceObjects() => new NXObject[] { this };
        internal string Value(string title) => HasUserAttribute(title, AttributeType.String, -1) ? GetUserAttributeAsString(title, AttributeType.String, -1) : "";
    }

    /// <summary>Save As: each selected part becomes a new item with its revision, put in the default folder.</summary>
    public class PartOperationBuilder
    {
        public enum OperationType { SaveAs }
        public enum DependentFileSaveAs { LinkToOriginalComponentParts, CopyOfComponentParts }
        public bool ReplaceAllComponents { get; set; }
        public DependentFileSaveAs DependentFileSaveAsOption { get; set; }
        Part[] parts = new Part[0];
        LogicalObject[] objects = new LogicalObject[0];
        ErrorList failures = new ErrorList();

        public void SetSelectedParts(Part[] selected, out BasePart[] nonMasterParts)
        {
            parts = selected;
            nonMasterParts = selected.Where(p => !Model.SplitDbName(p.Name, out _, out _)).ToArray();
        }

        public void CreateLogicalObjects(out LogicalObject[] logicalObjects)
        {
            logicalObjects = objects = parts.Select(p => new LogicalObject(p)).ToArray();
        }

        public void ValidateLogicalObjectsToCommit()
        {
            failures = new ErrorList();
            foreach (var o in objects)
            {
                var id = o.Value("DB_PART_NO");
                if (id == "") failures.Errors.Add("Item ID is empty");
                else if (Model.Item(id) != null) failures.Errors.Add("Item ID " + id + " already exists");
            }
        }

        public ErrorList GetOperationFailures() => failures;

        public void Commit()
        {
            ValidateLogicalObjectsToCommit();
            if (failures.Length > 0) return;
            var folder = Tc.FolderAt(Model.Str(Model.Tc, "default", "")) ?? Tc.Home ?? throw new NXException("No default folder");
            foreach (var o in objects)
            {
                var id = o.Value("DB_PART_NO");
                var rev = o.Value("DB_PART_REV");
                var oldName = o.Source.Name;
                var srcItem = Model.SplitDbName(oldName, out var oldId, out _) ? Model.Item(oldId) : null;
                var srcRev = Tc.RevOfPart(o.Source);
                Model.Tc.Add(new XElement("item", new XAttribute("id", id), new XAttribute("name", o.Value("DB_PART_NAME")),
                    new XAttribute("desc", o.Value("DB_PART_DESC")), new XAttribute("type", Model.Str(srcItem, "type", "Item")),
                    new XElement("rev", new XAttribute("id", rev), srcRev?.Elements("prop").Select(p => new XElement(p)))));
                folder.Add(new XElement("itemref", new XAttribute("id", id)));
                var newName = "@DB/" + id + "/" + rev;
                var copy = new XElement(o.Source.El);
                copy.SetAttributeValue("name", newName);
                Model.Root.Add(copy);
                var part = Part.Of(copy);
                foreach (var a in new[] { "DB_PART_NO", "DB_PART_REV", "DB_PART_NAME", "DB_PART_DESC" })
                    part.SetUserAttribute(a, -1, o.Value(a), Update.Option.Now);
                if (ReplaceAllComponents)
                    foreach (var c in Model.Root.Elements("part").Elements("component").Where(c => Model.Str(c, "part") == oldName))
                        c.SetAttributeValue("part", newName);
            }
        }

        /// <summary>
        /// Destroy does nothing here; in NX it frees the builder.
        /// </summary>
        public void Destroy() { }
    }
}
