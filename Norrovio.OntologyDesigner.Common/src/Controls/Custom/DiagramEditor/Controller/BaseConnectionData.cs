using System;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A base class for data classes that describe connections.
    /// </summary>
    public class BaseConnectionData : BaseObjectData, IBaseConnectionData, IDisposable
    {
        #region Private data

        private long uid;
        private BaseSlotData source;
        private BaseSlotData destination;

        #endregion

        #region IBaseConnectionData implementation

        IBaseSlotData IBaseConnectionData.SourceSlot { get { return source; } }
        IBaseSlotData IBaseConnectionData.DestinationSlot { get { return destination; } }

        #endregion

        /// <summary>
        /// Constructs new connection data class with specified source slot and destination slot.
        /// </summary>
        public BaseConnectionData(BaseSlotData source, BaseSlotData destination, long uid)
        {
            ObjectHelper.CheckNotNull(source, "source");
            ObjectHelper.CheckNotNull(destination, "destination");
            // Both slots must report SlotAvailable before anything is stored, so a failed check
            // leaves neither slot holding a reference to this connection.
            if (!source.SlotAvailable) { throw new ArgumentException("Source slot is not available!", "source"); }
            if (!destination.SlotAvailable) { throw new ArgumentException("Destination slot is not available!", "destination"); }

            this.source = source;
            this.destination = destination;
            this.uid = uid;

            // Each slot keeps its own list of connections, and registering the same connection
            // twice throws. Because of that, a connection whose source and destination are the
            // same slot throws on the second call.
            source.RegisterConnection(this);
            destination.RegisterConnection(this);
        }

        /// <summary>
        /// Removes this connection from both slots. A second call hits null fields and throws a
        /// NullReferenceException, so each instance must be disposed exactly once.
        /// </summary>
        public void Dispose()
        {
            source.UnregisterConnection(this);
            destination.UnregisterConnection(this);

            // Clearing the fields means SourceSlot and DestinationSlot return null after disposal.
            source = null;
            destination = null;
        }

        /// <summary>
        /// Gets the slot that serves as source for the connection.
        /// </summary>
        public BaseSlotData SourceSlot { get { return source; } }
        /// <summary>
        /// Gets the slot that serves as destination for the connection.
        /// </summary>
        public BaseSlotData DestinationSlot { get { return destination; } }
        /// <summary>
        /// Gets the uniques key of this instance.
        /// </summary>
        public override long UID { get { return uid; } }
    }
}
