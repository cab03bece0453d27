/*
 * A slot on a relation node tied to one RelationElementSlotType value. Its display name comes from
 * that value's Description attribute, it is always available, and it is read-only exactly when its
 * parent node is.
 */
using System;
using System.ComponentModel;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    public class RelationElementSlotData : BaseSlotData, IRelationElementSlotData
    {
        /// <summary>
        /// Set once by the constructor and never changed, so Type and Name stay fixed for the
        /// slot's lifetime.
        /// </summary>
        private RelationElementSlotType type;

        public RelationElementSlotData(BaseNodeData parent, RelationElementSlotType type, long uid)
            : base(parent, uid)
        {
            this.type = type;
        }

        public RelationElementSlotType Type
        {
            get
            {
                return type;
            }
        }

        public override string Name
        {
            get
            {
                return EnumHelper.GetAttribute<DescriptionAttribute, RelationElementSlotType>(type).Description;
            }
        }

        public override bool SlotAvailable
        {
            get
            {
                return true;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return Parent.ReadOnly;
            }
        }
    }
}
