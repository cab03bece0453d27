namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A value pointing at a collection item. The target knows which values reference it, for every
    /// origin of a change, and forgets a value when it is unset, re-pointed or disposed.
    /// </summary>
    public abstract class BaseReferenceValue<T> : BaseTypedValue<T> where T : BaseCollectionItem
    {
        protected BaseReferenceValue(string xmlName, string uid, BaseValueItemContainer owner)
            : base(xmlName, uid, owner)
        {
        }

        public override string FriendlyName
        {
            get { return Value != null ? Value.FriendlyName : base.FriendlyName; }
        }

        internal override void OnValueChanging(T oldValue, T newValue)
        {
            if (oldValue != null)
            {
                oldValue.RemoveReference(this);
            }
            if (newValue != null)
            {
                newValue.AddReference(this);
            }
        }
    }
}
