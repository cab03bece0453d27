using System.Collections.Generic;
using System.Xml;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// One recorded change that undo takes back. Removed items are disposed by the callers and
    /// come back as new instances, so actions find their objects by path from the definition and
    /// hold no object references: each step is a sub item's index in its parent or an item's index
    /// in its collection.
    /// </summary>
    internal abstract class UndoAction
    {
        private readonly int[] path;

        protected UndoAction(BaseValueItemContainer container)
        {
            List<int> steps = new List<int>();
            BaseObject current = container;
            while (!(current is BaseDefinition))
            {
                BaseCollectionItem item = current as BaseCollectionItem;
                if (item != null)
                {
                    steps.Add(item.ParentCollection.IndexOf(item));
                    current = item.ParentCollection;
                }
                else
                {
                    BaseSubItem subItem = (BaseSubItem)current;
                    steps.Add(subItem.Parent.SubItemList.IndexOf(subItem));
                    current = subItem.Parent;
                }
            }
            steps.Reverse();
            path = steps.ToArray();
        }

        /// <summary>
        /// Sets back the change silently; returns the resolvers the caller must run, or null.
        /// </summary>
        internal abstract UndoContext Undo(BaseDefinition definition);

        protected BaseValueItemContainer FindContainer(BaseDefinition definition)
        {
            BaseValueItemContainer current = definition;
            foreach (int step in path)
            {
                BaseItemCollection collection = current as BaseItemCollection;
                current = collection != null ? collection.ItemAt(step) : current.SubItemList[step];
            }
            return current;
        }
    }

    internal sealed class ValueUndoAction : UndoAction
    {
        private readonly int valueIndex;
        private readonly object oldValue;
        private readonly bool oldIsSet;

        internal ValueUndoAction(BaseValue value)
            : base(value.Owner)
        {
            valueIndex = value.Owner.ValueList.IndexOf(value);
            oldValue = value.RawValue;
            oldIsSet = value.RawIsSet;
        }

        /// <summary>
        /// A reference may get back a target that was disposed since; the value then queues a
        /// resolver that finds the live target by its Guid.
        /// </summary>
        internal override UndoContext Undo(BaseDefinition definition)
        {
            BaseValue value = FindContainer(definition).ValueList[valueIndex];
            value.UndoSetValue(oldValue, oldIsSet);
            UndoContext context = new UndoContext();
            value.PrepareUndoData(context);
            return context.IsEmpty ? null : context;
        }
    }

    internal sealed class AddUndoAction : UndoAction
    {
        private readonly int index;

        internal AddUndoAction(BaseItemCollection collection, int index)
            : base(collection)
        {
            this.index = index;
        }

        internal override UndoContext Undo(BaseDefinition definition)
        {
            ((BaseItemCollection)FindContainer(definition)).RemoveItemAt(index).Dispose();
            return null;
        }
    }

    /// <summary>
    /// Keeps the removed item as XML, taken when it was removed; undo creates it anew at its old
    /// index and its references are bound again by the returned resolvers.
    /// </summary>
    internal sealed class RemoveUndoAction : UndoAction
    {
        private readonly int index;
        private readonly XmlElement snapshot;

        internal RemoveUndoAction(BaseItemCollection collection, int index)
            : base(collection)
        {
            this.index = index;
            BaseCollectionItem item = collection.ItemAt(index);
            XmlDocument xmlDoc = new XmlDocument();
            snapshot = item.SaveToElement(xmlDoc);
            xmlDoc.AppendChild(snapshot);
        }

        internal override UndoContext Undo(BaseDefinition definition)
        {
            BaseItemCollection collection = (BaseItemCollection)FindContainer(definition);
            BaseCollectionItem item = collection.CreateItem(snapshot.Name);
            collection.InsertItem(index, item);
            UndoContext context = new UndoContext();
            item.LoadContent(snapshot.OwnerDocument, snapshot, context);
            return context;
        }
    }

    internal sealed class MoveUndoAction : UndoAction
    {
        private readonly int oldIndex;
        private readonly int newIndex;

        internal MoveUndoAction(BaseItemCollection collection, int oldIndex, int newIndex)
            : base(collection)
        {
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
        }

        internal override UndoContext Undo(BaseDefinition definition)
        {
            ((BaseItemCollection)FindContainer(definition)).MoveItem(newIndex, oldIndex);
            return null;
        }
    }
}
