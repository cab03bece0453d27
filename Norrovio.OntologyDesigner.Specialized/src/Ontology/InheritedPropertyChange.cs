/*
 * A change to an inherited property, which names that property through a PropertyReferenceValue
 * stored under ChangeGuid.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class InheritedPropertyChange : BasePropertyChange
    {
        public static readonly string XmlNodeName = "InheritedPropertyChange";
        /// <summary>
        /// Kept in a readonly field, so the ChangedProperty override always returns the same
        /// reference value created in the constructor.
        /// </summary>
        private readonly BaseGuidReferenceValue<Property> changedProperty;

        public InheritedPropertyChange(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            changedProperty = new PropertyReferenceValue("ChangeGuid", "ChangeGuid", this);
        }

        public override string UniqueObject { get { return Guid.Value.ToString(); } }
        public override BaseGuidReferenceValue<Property> ChangedProperty => changedProperty;
        /// <summary>
        /// Null when no property is referenced, since the ?. operator stops before FriendlyName.
        /// </summary>
        public override string FriendlyName => ChangedProperty.Value?.FriendlyName;
    }
}
