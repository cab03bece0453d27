using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A part of the diagram controller that describes a single property slot.
    /// </summary>
    public class PropertySlotData : BaseSlotData, IPropertySlotData
    {
        #region Private data
        
        private Property property;
        /// <summary>
        /// Nothing shown here ever assigns these fields, so they keep their default false. As a
        /// result the base connection constructor rejects property slots.
        /// </summary>
        private bool slotAvailable;
        private bool isDerived;

        #endregion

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
