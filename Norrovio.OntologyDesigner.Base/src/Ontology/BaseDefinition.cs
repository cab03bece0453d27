using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// The root of an ontology tree: loads and saves a definition file and keeps the history of
    /// user changes. Changes of an attached object are recorded when the definition is not
    /// read-only; loading, resolving and undo record nothing.
    /// </summary>
    public abstract class BaseDefinition : BaseItem
    {
        private readonly bool readOnly;
        private readonly List<BaseHistoryEntry> history = new List<BaseHistoryEntry>();
        private int compositeDepth;
        private List<UndoAction> compositeActions;

        protected BaseDefinition(string xmlNodeName, bool readOnly)
        {
            XmlName = xmlNodeName;
            this.readOnly = readOnly;
        }

        /// <summary>
        /// True after a recorded change or an undo, until the next Load or Save.
        /// </summary>
        public bool Changed { get; private set; }

        /// <summary>
        /// Oldest entry first.
        /// </summary>
        public IEnumerable<BaseHistoryEntry> History
        {
            get { return history.ToList(); }
        }

        /// <summary>
        /// Reads the file into this (fresh) definition. The references are not resolved yet: the
        /// caller runs the returned resolvers once every definition they may point into is loaded.
        /// </summary>
        public ILoadResult Load(string path)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            XmlElement root = xmlDoc.DocumentElement;
            if (root == null || root.Name != XmlName)
            {
                throw new XmlException("Not a definition file: the root element is not " + XmlName + "!");
            }
            LoadingContext context = new LoadingContext();
            LoadContent(xmlDoc, root, context);
            history.Clear();
            Changed = false;
            return context;
        }

        public void Save(string path)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            xmlDoc.AppendChild(SaveToElement(xmlDoc));
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                xmlDoc.Save(writer);
            }
            Changed = false;
        }

        /// <summary>
        /// Takes back the newest history entry, its newest change first, and marks the definition
        /// changed. The caller runs the resolvers of the returned contexts (elements may be null).
        /// </summary>
        public IEnumerable<UndoContext> Undo()
        {
            List<UndoContext> contexts = new List<UndoContext>();
            if (history.Count > 0)
            {
                BaseHistoryEntry entry = history[history.Count - 1];
                history.RemoveAt(history.Count - 1);
                for (int i = entry.Actions.Count - 1; i >= 0; i--)
                {
                    contexts.Add(entry.Actions[i].Undo(this));
                }
                Changed = true;
            }
            return contexts;
        }

        /// <summary>
        /// Starts grouping the changes that follow into one entry. Calls may nest; the outermost
        /// pair makes the entry.
        /// </summary>
        public void BeginCompositeHistory()
        {
            if (compositeDepth++ == 0)
            {
                compositeActions = new List<UndoAction>();
            }
        }

        /// <summary>
        /// Closes the group; a group without changes gives no entry.
        /// </summary>
        public void EndCompositeHistory(string description)
        {
            if (compositeDepth == 0)
            {
                throw new InvalidOperationException("EndCompositeHistory without BeginCompositeHistory!");
            }
            if (--compositeDepth == 0 && compositeActions.Count > 0)
            {
                history.Add(new CompositeHistoryEntry(description, compositeActions));
            }
        }

        internal override BaseObject ParentObject
        {
            get { return null; }
        }

        internal override bool GetReadOnly()
        {
            return readOnly;
        }

        internal void RecordValueChange(BaseValue value)
        {
            Record(new ValueUndoAction(value), value.Owner, "<p>Changed <b>{0}</b> of <b>{1}</b></p>", value.XmlName, value.Owner.FriendlyName);
        }

        internal void RecordAdd(BaseItemCollection collection, BaseCollectionItem item)
        {
            Record(new AddUndoAction(collection, collection.IndexOf(item)), item, "<p>Added <b>{0}</b> to <b>{1}</b></p>", item.FriendlyName, collection.FriendlyName);
        }

        internal void RecordRemove(BaseItemCollection collection, int index)
        {
            Record(new RemoveUndoAction(collection, index), collection.Parent, "<p>Removed <b>{0}</b> from <b>{1}</b></p>", collection.ItemAt(index).FriendlyName, collection.FriendlyName);
        }

        internal void RecordMove(BaseItemCollection collection, int oldIndex, int newIndex)
        {
            BaseCollectionItem item = collection.ItemAt(newIndex);
            Record(new MoveUndoAction(collection, oldIndex, newIndex), item, "<p>Moved <b>{0}</b> in <b>{1}</b></p>", item.FriendlyName, collection.FriendlyName);
        }

        /// <summary>
        /// Records the removal of every item, last first, as one change.
        /// </summary>
        internal void RecordClear(BaseItemCollection collection, int count)
        {
            BeginCompositeHistory();
            for (int i = count - 1; i >= 0; i--)
            {
                Record(new RemoveUndoAction(collection, i), null, null);
            }
            EndCompositeHistory(string.Format("<p>Cleared <b>{0}</b></p>", collection.FriendlyName));
        }

        private void Record(UndoAction action, BaseObject changedObject, string format, params object[] args)
        {
            Changed = true;
            if (compositeDepth > 0)
            {
                compositeActions.Add(action);
            }
            else
            {
                history.Add(new ItemHistoryEntry(string.Format(format, args), changedObject, action));
            }
        }
    }
}
