using System;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// One step of a definition's history: what undo takes back at once.
    /// </summary>
    public abstract class BaseHistoryEntry
    {
        internal BaseHistoryEntry(string description)
        {
            Description = description;
            DateTime = DateTime.Now;
        }

        public string Description { get; private set; }

        public DateTime DateTime { get; private set; }
    }

    /// <summary>
    /// A history entry of a single change.
    /// </summary>
    public class ItemHistoryEntry : BaseHistoryEntry
    {
        internal ItemHistoryEntry(string description, BaseObject baseObject)
            : base(description)
        {
            BaseObject = baseObject;
        }

        /// <summary>
        /// The changed object.
        /// </summary>
        public BaseObject BaseObject { get; private set; }
    }

    /// <summary>
    /// A history entry grouping the changes between BeginCompositeHistory and EndCompositeHistory.
    /// </summary>
    public class CompositeHistoryEntry : BaseHistoryEntry
    {
        internal CompositeHistoryEntry(string description)
            : base(description)
        {
        }
    }
}
