/*
 * A connector slot that stands for the class itself. Its name is the fixed text "(this class)", it
 * is always available, and its read-only state follows the parent node.
 */
namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    public class ClassSlotData : BaseSlotData, IClassSlotData
    {
        public ClassSlotData(BaseNodeData parent, long uid)
            : base(parent, uid)
        { }

        public override string Name
        {
            get
            {
                return "(this class)";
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
