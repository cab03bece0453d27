using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// Adds nothing to the base class. It is the concrete connection type the diagram creates.
    /// </summary>
    public class ConnectionData : BaseConnectionData, IConnectionData
    {
        /// <summary>
        /// Initializes a new instance of ConnectionData class.
        /// </summary>
        /// <param name="source">The source slot of this connection.</param>
        /// <param name="destination">The destination slot of this connection.</param>
        public ConnectionData(BaseSlotData source, BaseSlotData destination, long uid)
            : base(source, destination, uid)
        {
        }
    }
}
