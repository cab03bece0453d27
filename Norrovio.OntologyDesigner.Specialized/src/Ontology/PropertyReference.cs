/*
 * Represents a collection item that points at one property through a PropertyReferenceValue stored
 * under the XML name PropertyGuid.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyReference : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "PropertyReference";

        public override string UniqueObject
        {
            get
            {
                // Identity is the referenced property's Guid as text, or null while nothing is
                // referenced; two references to the same property yield the same string.
                return ReferencedProperty.Value != null ? ReferencedProperty.Value.Guid.ToString() : null;
            }
        }

        public PropertyReferenceValue ReferencedProperty { get; private set; }

        public PropertyReference(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            ReferencedProperty = new PropertyReferenceValue("PropertyGuid", "PropertyGuid", this);
        }

        public override string FriendlyName
        {
            get { return "Property reference"; }
        }
    }
}
