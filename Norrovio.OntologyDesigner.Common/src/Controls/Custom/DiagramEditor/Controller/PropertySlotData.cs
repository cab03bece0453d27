using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A part of the diagram controller that describes a single property slot.
    /// </summary>
    public class PropertySlotData : BaseSlotData, IPropertySlotData
    {
        #region Private data
        
        private Property property;
        private bool slotAvailable;
        private bool isDerived;

        #endregion

        /// <summary>
        /// Only the base classes whose settings hold links (class lists, inner contents and the
        /// parent and child references) take connections; a property without a property class
        /// takes none. A property that the class does not hold itself comes from an inherited
        /// class.
        /// </summary>
        public PropertySlotData(ClassData parent, Property property, long uid)
            : base(parent, uid)
        {
            ObjectHelper.CheckNotNull(property, "property");
            this.property = property;
            slotAvailable = property.PropertyClassGuid.Value != null && new[] {
                PropertyBaseClassTypes.ParentRelation, PropertyBaseClassTypes.InnerContents,
                PropertyBaseClassTypes.Parent, PropertyBaseClassTypes.Parents,
                PropertyBaseClassTypes.Child, PropertyBaseClassTypes.Children
            }.Contains(BaseClass);
            isDerived = !parent.Class.Properties.Contains(property);
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        public Property Property { get { return property; } }
        /// <summary>
        /// Gets a value indicating whether this instance is available for connections.
        /// </summary>
        public override bool SlotAvailable { get { return slotAvailable; } }
        /// <summary>
        /// Gets a value indicating whether this instance describes a derived property.
        /// </summary>
        public bool IsDerived { get { return isDerived; } }
        /// <summary>
        /// Returns true iff this slot has an associated ReadOnly flag which has been set.
        /// </summary>
        public override bool ReadOnly { get { return property.ReadOnly; } }
        /// <summary>
        /// Gets the base class of the property.
        /// </summary>
        public PropertyBaseClassTypes BaseClass { get { return property.PropertyClassGuid.Value.BaseClass.Value; } }

        /// <summary>
        /// Gets the name of this instance.
        /// </summary>
        public override string Name { get { return property.CodeName.Value; } }
    }
}
