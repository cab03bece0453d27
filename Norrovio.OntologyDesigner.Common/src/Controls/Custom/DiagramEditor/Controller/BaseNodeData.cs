using System.Collections.Generic;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{    
    /// <summary>
    /// A base class for data classes that decribe nodes in a diagram.
    /// </summary>
    public abstract class BaseNodeData : BaseObjectData, IBaseNodeData
    {
        #region Private data

        /// <summary>
        /// The key is supplied by the caller, and nothing in this class checks that it is unique
        /// among nodes.
        /// </summary>
        private long uid = 0;

        #endregion

        #region IBaseNodeData implementation

        public abstract BaseSlotData GetSlot(BaseObject obj);
        public abstract BaseSlotData GetSlot(long uid);

        public Point Position { get; set; }
        public abstract BaseObject Data { get; }
        public abstract string Name { get; }
        public abstract IReadOnlyList<IBaseSlotData> Slots { get; }
        public abstract bool ReadOnly { get; }

        #endregion

        /// <summary>
        /// The position is only an initial value, because Position has a public setter and can be
        /// moved later.
        /// </summary>
        public BaseNodeData(Point newPosition, long uid)
        {
            this.Position = newPosition;
            this.uid = uid;
        }

        /// <summary>
        /// Gets the uniques key of this instance.
        /// </summary>
        public override long UID { get { return uid; } }
    }
}
