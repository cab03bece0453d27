namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A resolver of one value. What it sets is silent: no read-only check and no history.
    /// </summary>
    public abstract class BaseTypedResolver<V, VT> : BaseResolver where V : BaseTypedValue<VT>
    {
        protected BaseTypedResolver(V value, int priority)
            : base(priority)
        {
            Value = value;
        }

        protected V Value { get; private set; }

        protected void SetValue(VT newValue)
        {
            Value.ResolverSetValue(newValue);
        }

        protected void UnsetValue()
        {
            Value.ResolverUnsetValue();
        }

        protected void SetValid(bool valid)
        {
            Value.ResolverSetValid(valid);
        }
    }
}
