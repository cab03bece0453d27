using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// A container that is an XML element of its own: a sub item, a collection item or the
    /// definition.
    /// </summary>
    public abstract class BaseItem : BaseValueItemContainer
    {
        public string XmlName { get; protected set; }

        /// <summary>
        /// A new element named by XmlName holding what SaveContent writes.
        /// </summary>
        internal XmlElement SaveToElement(XmlDocument xmlDoc)
        {
            XmlElement element = xmlDoc.CreateElement(XmlName);
            SaveContent(xmlDoc, element);
            return element;
        }
    }
}
