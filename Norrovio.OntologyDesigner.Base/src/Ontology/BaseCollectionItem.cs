using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// An item of a collection, saved as an element named by its xml node name.
    /// </summary>
    public abstract class BaseCollectionItem : BaseItem
    {
        private readonly bool readOnly;
        private readonly List<BaseValue> referencedBy = new List<BaseValue>();

        protected BaseCollectionItem(string xmlNodeName, bool readOnly)
        {
            XmlName = xmlNodeName;
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Identity of the item within its collection.
        /// </summary>
        public abstract string UniqueObject { get; }

        public BaseItemCollection ParentCollection { get; internal set; }

        public bool IsReferenced
        {
            get { return ReferencedByValues.Any(); }
        }

        /// <summary>
        /// The attached reference values that point at this item.
        /// </summary>
        public IEnumerable<BaseValue> ReferencedByValues
        {
            get { return referencedBy.Where(v => !v.IsDisposed && v.IsAttached).ToList(); }
        }

        internal override BaseObject ParentObject
        {
            get { return ParentCollection; }
        }

        internal override bool GetReadOnly()
        {
            return readOnly;
        }

        internal void AddReference(BaseValue value)
        {
            referencedBy.Add(value);
        }

        internal void RemoveReference(BaseValue value)
        {
            referencedBy.Remove(value);
        }
    }
}
