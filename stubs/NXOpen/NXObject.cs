// Stand-in for NX: not NX. Tagged objects and user attributes, read from and written to the
// session model's <attr title= type= value=/> elements.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace NXOpen
{
    /// <summary>
    /// Objects get a rising tag when constructed and keep their user attributes as child elements
    /// of their XML element, with AttributeFallback consulted when an attribute is missing.
    /// </summary>
    public class TaggedObject
    {
        public TaggedObject() { Tag = Model.Register(this); }
        public Tag Tag { get; }
    }

    public class Update
    {
        public enum Option { Now, Later }
        bool locked;
        public bool GetUpdateLock() => locked;
        public void SetUpdateLock(bool value) { locked = value; }
        /// <summary>
        /// No update is done here; the call always returns 0.
        /// </summary>
        public int DoUpdate(Session.UndoMarkId mark) => 0;
    }

    public class NXObject : TaggedObject
    {
        public enum AttributeType { Integer, String }

        public struct AttributeInformation
        {
            public AttributeType Type;
            public bool Unset;
            public string StringValue;
            public int IntegerValue;
        }

        internal readonly XElement El;
        internal NXObject(XElement el) { El = el; }

        /// <summary>Where a lookup goes when this object lacks the attribute (a component's prototype part).</summary>
        internal virtual NXObject AttributeFallback => null;

        public virtual string Name => Model.Str(El, "name", "");
        public virtual bool IsBlanked => Model.Bool(El, "blanked");

        XElement FindAttr(string title) => El.Elements("attr").FirstOrDefault(a => Model.Str(a, "title") == title);

        public bool HasUserAttribute(string title, AttributeType type, int index)
        {
            var a = FindAttr(title);
            if (a == null) return AttributeFallback != null && AttributeFallback.HasUserAttribute(title, type, index);
            return TypeOf(a) == type;
        }

        static AttributeType TypeOf(XElement a) => Model.Str(a, "type", "string") == "integer" ? AttributeType.Integer : AttributeType.String;

        public AttributeInformation GetUserAttribute(string title, AttributeType type, int index)
        {
            var a = FindAttr(title);
            if (a == null)
            {
                if (AttributeFallback != null) return AttributeFallback.GetUserAttribute(title, type, index);
                throw new NXException("Attribute not found: " + title);
            }
            var info = new AttributeInformation { Type = TypeOf(a), StringValue = Model.Str(a, "value") };
            info.Unset = info.StringValue == null;
            if (info.Type == AttributeType.Integer && !info.Unset) info.IntegerValue = int.Parse(info.StringValue, CultureInfo.InvariantCulture);
            return info;
        }

        public string GetUserAttributeAsString(string title, AttributeType type, int index) => GetUserAttribute(title, type, index).StringValue ?? "";

        public void SetUserAttribute(string title, int index, string value, Update.Option option)
        {
            var a = FindAttr(title);
            if (a == null) El.Add(a = new XElement("attr", new XAttribute("title", title)));
            a.SetAttributeValue("type", null);
            a.SetAttributeValue("value", value);
        }

        /// <summary>
        /// Only the title is used; the type, deleteEntireArray and update option arguments are
        /// ignored.
        /// </summary>
        public void DeleteUserAttribute(AttributeType type, string title, bool deleteEntireArray, Update.Option option) => FindAttr(title)?.Remove();
    }

    public class DisplayableObject : NXObject
    {
        internal DisplayableObject(XElement el) : base(el) { }
    }

    public class Unit : NXObject
    {
        internal Unit(string name) : base(new XElement("unit", new XAttribute("name", name))) { }
    }

    public class UnitCollection
    {
        public Unit FindObject(string name) => new Unit(name);
    }
}
