/*
 * Value types for ontology references and identifiers. The three reference values never look a
 * target up themselves: on load, on merge and when preparing undo data they hand a GUID string to
 * a matching resolver registered with the given context. That resolver later finds the target by
 * GUID and sets the value and its validity. The three plain values parse their XML directly: a
 * Guid in an attribute, a Guid in a child element, and a web Unit in an attribute. Each is left
 * unset when its node is missing, and unset and invalid when the text fails to parse.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Utils;
using System.Web.UI.WebControls;
using System.Linq;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
    /// <summary>
    /// Reference to an Enumeration, resolved across definitions by EnumerationReferenceResolver
    /// from the GUID text handed to DoLoad.
    /// </summary>
    public class EnumerationReferenceValue : BaseGuidReferenceValue<Enumeration>
    {
        /// <summary>
        /// Loading only registers a resolver, so right after this call the value is not yet
        /// resolved. Empty text later unsets it, and malformed text leaves it unset and invalid.
        /// </summary>
        protected override void DoLoad(string text, BaseLoadingContext context)
        {
            context.AddResolver(new EnumerationReferenceResolver(this, text));
        }

        /// <summary>
        /// The base merge runs first. A null source clears this reference with the Merging origin;
        /// a set source is not copied, but handed by its GUID to a new resolver, so the target is
        /// looked up again by GUID.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context) {
            base.InternalMerge(value, context);

            // Any other value type is rejected with ArgumentException.
            if (!(value is EnumerationReferenceValue)) {
                throw new ArgumentException("value");
            }

            if ((value as EnumerationReferenceValue).Value == null) {
                InternalSetValue(null, SetValueOrigins.Merging);
            }
            else {
                // Guid.ToString gives the hyphenated form, such as
                // 12345678-90ab-cdef-1234-567890abcdef, which the Guid constructor in
                // BaseGuidResolver parses back unchanged.
                context.AddResolver(new EnumerationReferenceResolver(this, (value as EnumerationReferenceValue).Value.Guid.Value.ToString()));
            }
        }

        /// <summary>
        /// Records the current target's GUID as a resolver in the undo context; an unset reference
        /// adds nothing.
        /// </summary>
        protected override void InternalPrepareUndoData(UndoContext context)
        {
            if (this.Value != null) {
                context.AddResolver(new EnumerationReferenceResolver(this, this.Value.Guid.Value.ToString()));
            }
        }

        public EnumerationReferenceValue(string xmlNodeName, string uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element)
            : base(xmlNodeName, uid, newOwner, newStoragePlace)
        {
        }

        /// <summary>
        /// An unset reference displays as an empty string; otherwise the target's FriendlyName is
        /// shown.
        /// </summary>
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.FriendlyName;
        }
    }

    /// <summary>
    /// Identity GUID of an item, stored in an XML attribute named by XmlName.
    /// </summary>
    public class GuidAttributeValue : BaseTypedValue<Guid>
    {
        public static readonly string XmlNodeName = "Guid";

        /// <summary>
        /// Writes the Guid in its default hyphenated form as an attribute appended to rootNode.
        /// </summary>
        protected override void InternalSave(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode)
        {
            var node = xmlDoc.CreateAttribute(XmlName);
            node.InnerText = Value.ToString();
            rootNode.Attributes.Append(node);
        }

        /// <summary>
        /// A missing attribute, or text the Guid constructor rejects, leaves the value unset and
        /// invalid. A parsed GUID is set with the Loading origin and marked valid.
        /// </summary>
        protected override void InternalLoad(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode, BaseLoadingContext context)
        {
            var xn = rootNode.Attributes[XmlName];
            if (xn == null)
            {
                InternalUnsetValue(SetValueOrigins.Loading);
                this.InternalSetValid(false);
            }
            else
            {
                try
                {
                    Guid value = new Guid(xn.InnerText);
                    this.InternalSetValue(value, SetValueOrigins.Loading);
                    this.InternalSetValid(true);
                }
                catch
                {
                    InternalUnsetValue(SetValueOrigins.Loading);
                    this.InternalSetValid(false);
                }
            }
        }

        /// <summary>
        /// Unlike the reference values, the GUID is copied straight through the Value setter with
        /// no resolver. A source of another type throws ArgumentException.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context)
        {
            if (!(value is GuidAttributeValue)) {
                throw new ArgumentException("value");
            }
            base.Value = (value as GuidAttributeValue).Value;
        }

        /// <summary>
        /// Each new instance starts with a fresh random GUID under the Default origin, so an item
        /// has an identity before it is first saved. Loading then replaces that GUID, or unsets it
        /// if the attribute is missing.
        /// </summary>
        public GuidAttributeValue(BaseValueItemContainer newOwner)
            : base(XmlNodeName, "Guid", newOwner)
        {
            InternalSetValue(Guid.NewGuid(), SetValueOrigins.Default);
        }
    }

    /// <summary>
    /// A GUID kept as the text of a child element, not an attribute, and parsed directly on load
    /// without a resolver.
    /// </summary>
    public class ReferenceGuidValue : BaseTypedValue<Guid>
    {
        protected override void InternalSave(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode)
        {
            // Saved as a new child element whose text is the hyphenated GUID, matching what the
            // load below reads.
            var node = xmlDoc.CreateElement(XmlName);
            node.InnerText = Value.ToString();
            rootNode.AppendChild(node);
        }

        protected override void InternalLoad(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode, BaseLoadingContext context)
        {
            // The XmlNode indexer returns the first child element with that name, or null if there
            // is none.
            var xn = rootNode[XmlName];
            if (xn == null)
            {
                InternalUnsetValue(SetValueOrigins.Loading);
                this.InternalSetValid(false);
            }
            else
            {
                try {
                    // Guid.Parse throws on malformed text; the catch turns that into an unset,
                    // invalid value instead of failing the load.
                    Guid value = Guid.Parse(xn.InnerText);
                    this.InternalSetValue(value, SetValueOrigins.Loading);
                    this.InternalSetValid(true);
                }
                catch
                {
                    InternalUnsetValue(SetValueOrigins.Loading);
                    this.InternalSetValid(false);
                }
            }
        }

        /// <summary>
        /// Copies the source GUID through the Value setter; any other value type throws
        /// ArgumentException.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context)
        {
            if (!(value is ReferenceGuidValue)) {
                throw new ArgumentException("value");
            }
            base.Value = (value as ReferenceGuidValue).Value;
        }

        public ReferenceGuidValue(string xmlNodeName, string uid, BaseValueItemContainer newOwner)
            : base(xmlNodeName, uid, newOwner)
        {
        }
    }

    /// <summary>
    /// Reference to a PropertyClass, with the same deferred, resolver-based loading, merging and
    /// undo as EnumerationReferenceValue.
    /// </summary>
    public class PropertyClassReferenceValue : BaseGuidReferenceValue<PropertyClass>
    {
        /// <summary>
        /// Registers a PropertyClassReferenceResolver with the raw text, so the target is looked up
        /// by GUID among property classes.
        /// </summary>
        protected override void DoLoad(string text, BaseLoadingContext context)
        {
            context.AddResolver(new PropertyClassReferenceResolver(this, text));
        }
      
        /// <summary>
        /// Base merge first, then type check. A null source clears the reference; otherwise the
        /// source's GUID is re-resolved rather than its object copied.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context) {
            base.InternalMerge(value, context);

            if (!(value is PropertyClassReferenceValue)) {
                throw new ArgumentException("value");
            }

            if ((value as PropertyClassReferenceValue).Value == null) {
                InternalSetValue(null, SetValueOrigins.Merging);
            }
            else {
                context.AddResolver(new PropertyClassReferenceResolver(this, (value as PropertyClassReferenceValue).Value.Guid.Value.ToString()));
            }
        }

        /// <summary>
        /// Nothing is recorded for undo when the reference is unset.
        /// </summary>
        protected override void InternalPrepareUndoData(UndoContext context)
        {
            if (this.Value != null) {
                context.AddResolver(new PropertyClassReferenceResolver(this, this.Value.Guid.Value.ToString()));
            }
        }

        public PropertyClassReferenceValue(string xmlNodeName, string uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element)
            : base(xmlNodeName, uid, newOwner, newStoragePlace)
        {
        }

        /// <summary>
        /// An empty string when unset, otherwise the referenced class's FriendlyName.
        /// </summary>
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.FriendlyName;
        }
    }

    /// <summary>
    /// Reference to a Relation, loaded, merged and undone through RelationReferenceResolver by
    /// GUID.
    /// </summary>
    public class RelationReferenceValue : BaseGuidReferenceValue<Relation>
    {
        protected override void DoLoad(string text, BaseLoadingContext context)
        {
            context.AddResolver(new RelationReferenceResolver(this, text));
        }

        /// <summary>
        /// A null source relation sets this value to null with the Merging origin; a set one queues
        /// a resolver for its GUID string.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context) {
            base.InternalMerge(value, context);

            if (!(value is RelationReferenceValue))
            {
                throw new ArgumentException("value");
            }

            if ((value as RelationReferenceValue).Value == null)
            {
                InternalSetValue(null, SetValueOrigins.Merging);
            }
            else 
            {                
                context.AddResolver(new RelationReferenceResolver(this, (value as RelationReferenceValue).Value.Guid.Value.ToString()));
            }
        }

        /// <summary>
        /// Captures the current relation's GUID for undo; an unset reference adds no resolver.
        /// </summary>
        protected override void InternalPrepareUndoData(UndoContext context)
        {
            if (this.Value != null)            
            {
                context.AddResolver(new RelationReferenceResolver(this, this.Value.Guid.Value.ToString()));
            }            
        }

        public RelationReferenceValue(string xmlNodeName, string uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element)
            : base(xmlNodeName, uid, newOwner, newStoragePlace)
        {
        }
      
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.FriendlyName;
        }
    }

    /// <summary>
    /// Holds a System.Web.UI.WebControls.Unit, a length such as 10px or 50%, in an XML attribute.
    /// </summary>
    public class UnitAttributeValue : BaseTypedValue<Unit>
    {
        protected override void InternalSave(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode)
        {
            // Unit.ToString writes the number with its unit suffix, the text Unit.Parse reads on
            // load.
            System.Xml.XmlAttribute node = xmlDoc.CreateAttribute(XmlName);
            node.InnerText = Value.ToString();
            rootNode.Attributes.Append(node);
        }

        protected override void InternalLoad(System.Xml.XmlDocument xmlDoc, System.Xml.XmlNode rootNode, BaseLoadingContext context)
        {
            // A missing attribute only unsets the value and does not change validity. Text that
            // Unit.Parse rejects unsets the value and marks it invalid.
            System.Xml.XmlAttribute xn = rootNode.Attributes[XmlName];
            if (xn == null)
            {
                InternalUnsetValue(SetValueOrigins.Loading);
            }
            else
            {
                try
                {
                    // For example, 10px parses to 10 of type Pixel and 50% to 50 of type
                    // Percentage; a bare number such as 10 is taken as pixels.
                    Unit unit = Unit.Parse(xn.InnerText);
                    InternalSetValue(unit, SetValueOrigins.Loading);
                    this.InternalSetValid(true);
                }
                catch
                {
                    InternalUnsetValue(SetValueOrigins.Loading);
                    this.InternalSetValid(false);
                }
            }
        }

        /// <summary>
        /// Copies the source Unit through the Value setter; a source of another type throws
        /// ArgumentException.
        /// </summary>
        protected override void InternalMerge(BaseValue value, MergeContext context)
        {
            if (!(value is UnitAttributeValue)) {
                throw new ArgumentException("value");
            }
            base.Value = (value as UnitAttributeValue).Value;
        }
        
        public UnitAttributeValue(string xmlNodeName, string uid, BaseValueItemContainer newOwner)
            : base(xmlNodeName, uid, newOwner, Unit.Empty)
        {
        }
    }
}
