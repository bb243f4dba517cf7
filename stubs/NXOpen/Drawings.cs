// Stand-in for NX: not NX. Drawing sheets (<sheet length= current=>), their drafting views
// (<view scale= hidden=>), notes (<note origin= blanked=><line>..</line></note>), labels,
// id symbols (<idsymbol type= upper= origin=>) and imported patterns (<pattern part=>).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace NXOpen.Drawings
{
    /// <summary>
    /// Sheets, drafting views and annotations are read straight from the part's XML elements, with
    /// each wrapper cached through Model.Get; committing a note builder appends a note element to
    /// the current sheet, and nothing is drawn.
    /// </summary>
    public class DrawingSheetCollection
    {
        readonly Part part;
        internal DrawingSheetCollection(Part p) { part = p; }
        public DrawingSheet CurrentDrawingSheet
        {
            get
            {
                var s = part.El.Elements("sheet").FirstOrDefault(e => Model.Bool(e, "current"));
                return s == null ? null : Model.Get(s, () => new DrawingSheet(s));
            }
        }
    }

    public class DrawingSheet : NXObject
    {
        internal DrawingSheet(XElement el) : base(el) { }
        public double Length => Model.Num(El, "length");
        /// <summary>The sheet's own view, which holds its notes and symbols.</summary>
        public View View => Model.Get(Tuple.Create("sheetview", El), () => new SheetView(El));
        public DraftingView[] GetDraftingViews() => El.Elements("view").Select(v => (DraftingView)View.Of(v)).ToArray();
    }

    internal class SheetView : View
    {
        public SheetView(XElement sheet) : base(sheet) { }
    }

    public class DraftingView : View
    {
        internal DraftingView(XElement el) : base(el) { }
        internal double Scale => Model.Num(El, "scale", 1);
    }
}

namespace NXOpen.Annotations
{
    public class Annotation : DisplayableObject
    {
        internal Annotation(XElement el) : base(el) { }
        internal static Annotation Of(XElement el) => Model.Get(el, () =>
            el.Name == "note" ? new Note(el) : el.Name == "label" ? new Label(el) : (Annotation)new IdSymbol(el));
        public Point3d AnnotationOrigin
        {
            get { var o = Model.Nums(El, "origin", 0, 0, 0); return new Point3d(o[0], o[1], o.Length > 2 ? o[2] : 0); }
            set { El.SetAttributeValue("origin", Model.Fmt(value.X, value.Y, value.Z)); }
        }
    }

    public class SimpleDraftingAid : Annotation
    {
        internal SimpleDraftingAid(XElement el) : base(el) { }
        public string[] GetText() => El.Elements("line").Select(l => l.Value).ToArray();
        public void SetText(string[] lines)
        {
            El.Elements("line").Remove();
            El.Add(lines.Select(l => new XElement("line", l)));
        }
    }

    public class Note : SimpleDraftingAid { internal Note(XElement el) : base(el) { } }
    public class Label : SimpleDraftingAid { internal Label(XElement el) : base(el) { } }
    public class IdSymbol : Annotation { internal IdSymbol(XElement el) : base(el) { } }

    public class NoteCollection : IEnumerable<Note>
    {
        readonly Part part;
        internal NoteCollection(Part p) { part = p; }
        public IEnumerator<Note> GetEnumerator() => part.El.Elements("sheet").Elements("note").Select(e => (Note)Annotation.Of(e)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LabelCollection : IEnumerable<Label>
    {
        readonly Part part;
        internal LabelCollection(Part p) { part = p; }
        public IEnumerator<Label> GetEnumerator() => part.El.Elements("sheet").Elements("label").Select(e => (Label)Annotation.Of(e)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class IdSymbolCollection : IEnumerable<IdSymbol>
    {
        readonly Part part;
        internal IdSymbolCollection(Part p) { part = p; }
        public IEnumerator<IdSymbol> GetEnumerator() => part.El.Elements("sheet").Elements("idsymbol").Select(e => (IdSymbol)Annotation.Of(e)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IdSymbolBuilder CreateIdSymbolBuilder(IdSymbol s) => new IdSymbolBuilder(s);
    }

    public class AnnotationManager
    {
        readonly Part part;
        internal AnnotationManager(Part p) { part = p; }
        public IdSymbolCollection IdSymbols => new IdSymbolCollection(part);
        /// <summary>
        /// The note argument is ignored: every builder commits a new note, whereas NX edits the
        /// note it is given and creates one only for null.
        /// </summary>
        public DraftingNoteBuilder CreateDraftingNoteBuilder(Annotation note) => new DraftingNoteBuilder(part);
    }

    public class Builder
    {
        /// <summary>
        /// Destroy does nothing here; in NX it frees the builder.
        /// </summary>
        public void Destroy() { }
    }

    public class IdSymbolBuilder : Builder
    {
        public enum SymbolTypes { Circle, DividedSquare }
        readonly IdSymbol symbol;
        internal IdSymbolBuilder(IdSymbol s) { symbol = s; }
        public SymbolTypes Type => (SymbolTypes)Enum.Parse(typeof(SymbolTypes), Model.Str(symbol.El, "type", "Circle"), true);
        public string UpperText => Model.Str(symbol.El, "upper", "");
        public OriginBuilder Origin => new OriginBuilder { OriginPoint = symbol.AnnotationOrigin };
    }

    public class OriginBuilder
    {
        public enum AlignmentPosition { MidCenter }
        public AlignmentPosition Anchor { get; set; }
        public Point3d OriginPoint { get; internal set; }
        public SelectPoint Origin { get; } = new SelectPoint();
    }

    public class SelectPoint
    {
        internal Point3d Value;
        /// <summary>
        /// The view and object arguments are ignored; only the point is kept.
        /// </summary>
        public void SetValue(NXObject view, NXObject obj, Point3d point) { Value = point; }
    }

    public class TextBlock
    {
        internal string[] Lines = new string[0];
        public void SetText(string[] lines) { Lines = lines; }
    }
    public class TextBuilder { public TextBlock TextBlock { get; } = new TextBlock(); }
    public class LetteringStyleBuilder { public double GeneralTextAspectRatio { get; set; } = 1; }
    public class StyleBuilder { public LetteringStyleBuilder LetteringStyle { get; } = new LetteringStyleBuilder(); }

    /// <summary>Commit puts the note on the part's current drawing sheet.</summary>
    public class DraftingNoteBuilder : Builder
    {
        readonly Part part;
        internal DraftingNoteBuilder(Part p) { part = p; }
        public OriginBuilder Origin { get; } = new OriginBuilder();
        public TextBuilder Text { get; } = new TextBuilder();
        public StyleBuilder Style { get; } = new StyleBuilder();

        public NXObject Commit()
        {
            var sheet = part.DrawingSheets.CurrentDrawingSheet ?? throw new NXException("No current drawing sheet");
            var p = Origin.Origin.Value;
            var el = new XElement("note", new XAttribute("origin", Model.Fmt(p.X, p.Y, p.Z)),
                new XAttribute("anchor", Origin.Anchor), new XAttribute("aspect", Style.LetteringStyle.GeneralTextAspectRatio),
                Text.TextBlock.Lines.Select(l => new XElement("line", l)));
            sheet.El.Add(el);
            return Annotation.Of(el);
        }
    }
}
