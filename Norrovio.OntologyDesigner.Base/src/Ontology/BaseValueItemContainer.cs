using System.Collections.Generic;
using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// An object with values and sub items, both kept in construction order. In XML it is one
    /// element: the values are stored in it and every sub item is a child element.
    /// </summary>
    public abstract class BaseValueItemContainer : BaseObject
    {
        private readonly List<BaseValue> values = new List<BaseValue>();
        private readonly List<BaseItem> subItems = new List<BaseItem>();

        public IEnumerable<BaseValue> Values
        {
            get { return values; }
        }

        /// <summary>
        /// The sub items (collections included), not the items of a collection.
        /// </summary>
        public IEnumerable<BaseItem> SubItems
        {
            get { return subItems; }
        }

        internal IList<BaseValue> ValueList
        {
            get { return values; }
        }

        internal IList<BaseItem> SubItemList
        {
            get { return subItems; }
        }

        internal void AddValue(BaseValue value)
        {
            values.Add(value);
        }

        internal void AddSubItem(BaseItem subItem)
        {
            subItems.Add(subItem);
        }

        /// <summary>
        /// Loads the values from the element, then each sub item from its first child element of
        /// that name (a missing one keeps its defaults).
        /// </summary>
        internal virtual void LoadContent(XmlDocument xmlDoc, XmlNode node, BaseLoadingContext context)
        {
            foreach (BaseValue value in values)
            {
                value.Load(xmlDoc, node, context);
            }
            foreach (BaseItem subItem in subItems)
            {
                XmlElement child = node[subItem.XmlName];
                if (child != null)
                {
                    subItem.LoadContent(xmlDoc, child, context);
                }
            }
        }

        /// <summary>
        /// Writes the values that are not default into the element and each sub item as a child
        /// element.
        /// </summary>
        internal virtual void SaveContent(XmlDocument xmlDoc, XmlNode node)
        {
            foreach (BaseValue value in values)
            {
                if (!value.IsDefault)
                {
                    value.Save(xmlDoc, node);
                }
            }
            foreach (BaseItem subItem in subItems)
            {
                node.AppendChild(subItem.SaveToElement(xmlDoc));
            }
        }

        internal override void InternalDispose()
        {
            foreach (BaseValue value in values)
            {
                value.Dispose();
            }
            foreach (BaseItem subItem in subItems)
            {
                subItem.Dispose();
            }
        }
    }
}
