namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A container that is an XML element of its own: a sub item, a collection item or the
    /// definition.
    /// </summary>
    public abstract class BaseItem : BaseValueItemContainer
    {
        public string XmlName { get; protected set; }
    }
}
