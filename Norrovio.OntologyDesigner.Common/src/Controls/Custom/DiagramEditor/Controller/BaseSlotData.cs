/*
 * Holds a slot's owning node, its key and the connections attached to it. The BaseConnectionData
 * constructor registers the new connection with both its source and destination slots, and its
 * Dispose unregisters it from both, so this list tracks the connections ending here.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A base class for data classes that describe slots in a node.
    /// </summary>
    public abstract class BaseSlotData : BaseObjectData,  IBaseSlotData
    {
        #region Private data

        private readonly long uid;
        /// <summary>
        /// The constructor creates this list empty, and Connections returns this same list, so
        /// readers see later additions and removals.
        /// </summary>
        private List<BaseConnectionData> connections;
        private BaseNodeData parent = null;

        #endregion

        #region IBaseSlotData implementation

        public IReadOnlyList<IBaseConnectionData> Connections { get { return connections; } }
        public IBaseNodeData Parent { get { return parent; } }

        public abstract string Name { get; }
        public abstract bool SlotAvailable { get; }
        public abstract bool ReadOnly { get; }

        #endregion

        #region Internal methods

        internal void RegisterConnection(BaseConnectionData connection)
        {
            ObjectHelper.CheckNotNull(connection, "connection");
            // Registering the same connection twice throws, so each connection appears at most
            // once per slot.
            if (connections.Contains(connection))
            {
                throw new InvalidOperationException("Internal error: this connection is already registered!");
            }
            connections.Add(connection);
        }
        internal void UnregisterConnection(BaseConnectionData connection)
        {
            ObjectHelper.CheckNotNull(connection, "connection");
            // Unregistering a connection that is not in the list throws rather than being ignored.
            if (!connections.Contains(connection))
            {
                throw new InvalidOperationException("Internal error: this connection is not registered!");
            }
            connections.Remove(connection);
        }

        #endregion

        /// <summary>
        /// The uid is stored as given; ClassData supplies the smallest UID not yet used among its
        /// slots, and RelationData uses 0 and 1.
        /// </summary>
        public BaseSlotData(BaseNodeData parent, long uid)
        {
            ObjectHelper.CheckNotNull(parent, "parent");
            this.parent = parent;
            this.uid = uid;

            connections = new List<BaseConnectionData>();
        }

        /// <summary>
        /// Gets an unique key of this instance.
        /// </summary>
        public override long UID { get { return uid; } }
    }
}
