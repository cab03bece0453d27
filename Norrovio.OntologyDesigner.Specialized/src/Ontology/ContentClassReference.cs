/*
 * Collection item that points at a content class through a ContentClassReferenceValue stored under
 * the name ClassGuid.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using BaseCollectionItem = Norrovio.OntologyDesigner.Base.Ontology.BaseCollectionItem;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class ContentClassReference : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "ClassReference";

        public ContentClassReference(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            ReferencedClass = new ContentClassReferenceValue("ClassGuid", "ClassGuid", this);
        }

        /// <summary>
        /// Null when no class is referenced, because the ?. operator stops before Guid; otherwise
        /// it is the text of the referenced class's Guid.
        /// </summary>
        public override string UniqueObject => ReferencedClass.Value?.Guid.ToString();

        public ContentClassReferenceValue ReferencedClass { get; private set; }

        public override string FriendlyName => "Content class reference";
    }
}
