using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// One step of a definition's history: what undo takes back at once.
    /// </summary>
    public abstract class BaseHistoryEntry
    {
        internal BaseHistoryEntry(string description, IList<UndoAction> actions)
        {
            Description = description;
            DateTime = DateTime.Now;
            Actions = actions;
        }

        public string Description { get; private set; }

        public DateTime DateTime { get; private set; }

        /// <summary>
        /// Oldest first; undo takes them back newest first.
        /// </summary>
        internal IList<UndoAction> Actions { get; private set; }
    }

    /// <summary>
    /// A history entry of a single change.
    /// </summary>
    public class ItemHistoryEntry : BaseHistoryEntry
    {
        private readonly List<BaseObject> objects = new List<BaseObject>();

        internal ItemHistoryEntry(string description, BaseObject baseObject, UndoAction action)
            : base(description, new[] { action })
        {
            for (BaseObject current = baseObject; current != null; current = current.ParentObject)
            {
                objects.Add(current);
            }
        }

        /// <summary>
        /// The changed object or, once that is disposed, its nearest ancestor that is not.
        /// </summary>
        public BaseObject BaseObject
        {
            get { return objects.FirstOrDefault(o => !o.IsDisposed); }
        }
    }

    /// <summary>
    /// A history entry grouping the changes between BeginCompositeHistory and EndCompositeHistory.
    /// </summary>
    public class CompositeHistoryEntry : BaseHistoryEntry
    {
        internal CompositeHistoryEntry(string description, IList<UndoAction> actions)
            : base(description, actions)
        {
        }
    }
}
