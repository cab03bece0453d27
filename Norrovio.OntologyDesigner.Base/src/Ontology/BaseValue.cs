using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A value of a container. It registers with its owner when constructed; the owner keeps its
    /// values in construction order, which is also the order they are saved in.
    /// </summary>
    public abstract class BaseValue : BaseObject
    {
        protected BaseValue(string xmlName, string uid, BaseValueItemContainer owner)
        {
            XmlName = xmlName;
            Uid = uid;
            Owner = owner;
            Valid = true;
            owner.AddValue(this);
        }

        public string XmlName { get; private set; }

        /// <summary>
        /// Identifies the value among the values of its owner.
        /// </summary>
        public string Uid { get; private set; }

        public BaseValueItemContainer Owner { get; private set; }

        /// <summary>
        /// False after text that could not be read or a reference that could not be resolved.
        /// </summary>
        public bool Valid { get; private set; }

        /// <summary>
        /// Values that are default are not saved.
        /// </summary>
        public virtual bool IsDefault
        {
            get { return false; }
        }

        public virtual bool IsEqualTo(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override string FriendlyName
        {
            get { return Uid + " of " + Owner.FriendlyName; }
        }

        /// <summary>
        /// Reads the value from its owner's element; a missing node must be handled here.
        /// </summary>
        protected abstract void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context);

        /// <summary>
        /// Writes the value into its owner's element; only called when the value is not default.
        /// </summary>
        protected abstract void InternalSave(XmlDocument xmlDoc, XmlNode rootNode);

        /// <summary>
        /// Copies the state of a value of the same kind.
        /// </summary>
        protected abstract void InternalMerge(BaseValue value, MergeContext context);

        /// <summary>
        /// Lets a value queue the resolvers it needs after undo has set it back.
        /// </summary>
        protected virtual void InternalPrepareUndoData(UndoContext context)
        {
        }

        protected void InternalSetValid(bool valid)
        {
            Valid = valid;
        }

        internal override BaseObject ParentObject
        {
            get { return Owner; }
        }

        internal void ResolverSetValid(bool valid)
        {
            InternalSetValid(valid);
        }

        internal void Load(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context)
        {
            InternalLoad(xmlDoc, rootNode, context);
        }

        internal void Save(XmlDocument xmlDoc, XmlNode rootNode)
        {
            InternalSave(xmlDoc, rootNode);
        }

        internal void PrepareUndoData(UndoContext context)
        {
            InternalPrepareUndoData(context);
        }

        /// <summary>
        /// The current value as an object and whether it is set; what an undo restores.
        /// </summary>
        internal abstract object RawValue { get; }

        internal abstract bool RawIsSet { get; }

        /// <summary>
        /// Sets the value back to what RawValue and RawIsSet gave, silently.
        /// </summary>
        internal abstract void UndoSetValue(object value, bool isSet);
    }
}
