using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// The root of an ontology tree: loads and saves a definition file and keeps the dirty flag.
    /// </summary>
    public abstract class BaseDefinition : BaseItem
    {
        private readonly bool readOnly;
        private readonly List<BaseHistoryEntry> history = new List<BaseHistoryEntry>();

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
            XmlElement root = xmlDoc.CreateElement(XmlName);
            xmlDoc.AppendChild(root);
            SaveContent(xmlDoc, root);
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                xmlDoc.Save(writer);
            }
            Changed = false;
        }

        public IEnumerable<UndoContext> Undo()
        {
            return new UndoContext[0];
        }

        public void BeginCompositeHistory()
        {
        }

        public void EndCompositeHistory(string description)
        {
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
            Changed = true;
        }

        internal void RecordAdd(BaseItemCollection collection, BaseCollectionItem item)
        {
            Changed = true;
        }

        internal void RecordRemove(BaseItemCollection collection, int index)
        {
            Changed = true;
        }

        internal void RecordMove(BaseItemCollection collection, int oldIndex, int newIndex)
        {
            Changed = true;
        }

        internal void RecordClear(BaseItemCollection collection)
        {
            Changed = true;
        }
    }
}
