using System;

namespace Norrovio.OntologyDesigner.Base.Ontology
{
    /// <summary>
    /// Base of every node of an ontology tree: values, sub items, collection items and the
    /// definition at the root.
    /// </summary>
    public abstract class BaseObject : IDisposable
    {
        /// <summary>
        /// Display text used in history descriptions and issue paths.
        /// </summary>
        public virtual string FriendlyName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Items and definitions keep their constructor flag; everything else follows its parent.
        /// </summary>
        public bool ReadOnly
        {
            get { return GetReadOnly(); }
        }

        public bool IsDisposed { get; private set; }

        public bool IsAttached
        {
            get { return GetDefinition() != null; }
        }

        /// <summary>
        /// The root definition this object belongs to, or null when it (or an ancestor) is detached.
        /// </summary>
        public BaseDefinition GetDefinition()
        {
            BaseObject current = this;
            while (current != null && !(current is BaseDefinition))
            {
                current = current.ParentObject;
            }
            return current as BaseDefinition;
        }

        /// <summary>
        /// The metadata of the root definition.
        /// </summary>
        public object Metadata
        {
            get { return GetMetadata(); }
        }

        protected virtual object GetMetadata()
        {
            BaseDefinition definition = GetDefinition();
            return definition == null || definition == this ? null : definition.Metadata;
        }

        /// <summary>
        /// Disposes the object and everything below it.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                InternalDispose();
                IsDisposed = true;
            }
        }

        /// <summary>
        /// The value's owner, the item's collection or the sub item's parent; null for the root.
        /// </summary>
        internal abstract BaseObject ParentObject { get; }

        internal virtual bool GetReadOnly()
        {
            return ParentObject != null && ParentObject.ReadOnly;
        }

        internal virtual void InternalDispose()
        {
        }
    }
}
