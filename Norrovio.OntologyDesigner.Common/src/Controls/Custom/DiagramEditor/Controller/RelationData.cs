using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A part of the diagram controller that describes relation nodes.
    /// </summary>
    public class RelationData : BaseNodeData, IRelationData
    {
        #region Private data

        private Relation relation;
        private RelationElementSlotData childrenSlot;
        private RelationElementSlotData parentsSlot;

        #endregion

        /// <summary>
        /// Initializes a new instance of RelationData class from a given model class.
        /// </summary>
        /// <param name="relation">
        /// The relation that the new instance should represent. Cannot be null,
        /// otherwise an exception is thrown.
        /// </param>
        /// <param name="newPosition">The position in the diagram for the node.</param>
        public RelationData(Relation relation, Point newPosition, long uid) : base(newPosition, uid)
        {
            ObjectHelper.CheckNotNull(relation, "relation");

            this.relation = relation;
            // The two slot keys are fixed at 0 and 1, so they are unique within every relation
            // node.
            childrenSlot = new RelationElementSlotData(this, RelationElementSlotType.Children, 0);
            parentsSlot = new RelationElementSlotData(this, RelationElementSlotType.Parents, 1);
        }

        /// <summary>
        /// Returns null for any key other than 0 or 1.
        /// </summary>
        public override BaseSlotData GetSlot(long uid)
        {
            return new BaseSlotData[] { childrenSlot, parentsSlot }.Where(s => s.UID == uid).SingleOrDefault();
        }
        public BaseSlotData GetSlot(RelationElementSlotType slotType)
        {
            switch(slotType)
            {
                case RelationElementSlotType.Children: return childrenSlot;
                case RelationElementSlotType.Parents: return parentsSlot;
                // Values outside the two enum members throw instead of returning null.
                default: throw new System.ComponentModel.InvalidEnumArgumentException("Unsupported relation element slot type!");
            }
        }
        public BaseSlotData GetChildrenSlot() { return childrenSlot; }
        public BaseSlotData GetParentsSlot() { return parentsSlot; }

        /// <summary>
        /// Relations have only the two fixed element slots, so looking one up by model object
        /// always throws.
        /// </summary>
        public override BaseSlotData GetSlot(BaseObject obj) { throw new InvalidOperationException("Internal error: relation contains no internal slots!"); }
        /// <summary>
        /// Gets the relation.
        /// </summary>
        public override BaseObject Data { get { return relation; } }
        /// <summary>
        /// Gets the relation.
        /// </summary>
        public Relation Relation { get { return relation; } }
        /// <summary>
        /// Gets a list of all slots in this instance.
        /// </summary>
        public override IReadOnlyList<IBaseSlotData> Slots { get { return new IBaseSlotData[] { childrenSlot, parentsSlot }; } }
        /// <summary>
        /// Gets the name of this instance;
        /// </summary>
        public override string Name { get { return relation.ClassName.Value; } }

        public override bool ReadOnly { get { return relation.ReadOnly; } }
    }
}
