using System;
using System.Collections.Generic;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System.Linq;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// A part of the diagram controller that describes class nodes.
    /// </summary>
    public class ClassData : BaseNodeData, IClassData
    {
        #region Private data

        private ContentClass contentClass;
        private List<BaseSlotData> slots;

        #endregion

        #region Private methods

        /// <summary>
        /// The class slot is always added first, so on a fresh build it takes key 0. Property slots
        /// then take the following free keys in order, for example 1, 2 and 3 for three properties.
        /// </summary>
        private void RebuildSlots()
        {
            slots.Clear();
            slots.Add(new ClassSlotData(this, this.GetNextUID()));
            // Properties are collected along the chain of inherited classes until it reaches null,
            // so inherited properties also get slots.
            Norrovio.OntologyDesigner.Specialized.Utils.ObjectHelper.For(
                contentClass, c => c.Properties, // Get all properties
                c => c != null, c => c.InheritGuid.Value // Include properties of all inherited classes

            ).SelectMany(p => p).ToList().ForEach(p =>
            {
                PropertySlotData pSlot = new PropertySlotData(this, p, this.GetNextUID());
                slots.Add(pSlot);
            });
        }
        /// <summary>
        /// Returns the smallest non-negative key that no slot uses yet. Gaps left by RemoveSlot are
        /// reused: if keys 0, 1 and 3 are taken, the result is 2. The cost grows with the square of
        /// the slot count.
        /// </summary>
        private long GetNextUID()
        {
            long uid = 0;
            while (slots.Any(s => s.UID == uid)) { ++uid; }
            return uid;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of ClassData class from a specified ContentClass model class.
        /// </summary>
        /// <param name="contentClass">
        /// The instance of ContentClass class to build ClassData from.
        /// May not be null, otherwise an exception is thrown.
        /// </param>
        /// <param name="newPosition">The position in the diagram for the node.</param>
        public ClassData(ContentClass contentClass, Point newPosition, long uid)
            : base(newPosition, uid)
        {
            ObjectHelper.CheckNotNull(contentClass, "contentClass");

            this.contentClass = contentClass;
            slots = new List<BaseSlotData>();

            RebuildSlots();
        }
        /// <summary>
        /// Adds a property slot to this class.
        /// </summary>
        /// <param name="property">The property to add. Cannot be null and must be a member of this class.</param>
        public void AddSlot(Property property)
        {
            ObjectHelper.CheckNotNull(property, "property");
            // Only properties declared directly on this class are accepted here, even though
            // RebuildSlots also creates slots for inherited properties.
            if (!contentClass.Properties.Contains(property))
            {
                throw new InvalidOperationException("Internal error: The content class does not contain this property!");
            }
            if (slots.Where(s => s is PropertySlotData).Cast<PropertySlotData>().Where(s => s.Property == property).Any())
            {
                throw new InvalidOperationException("Internal error: This slot already exists!");
            }

            PropertySlotData newSlot = new PropertySlotData(this, property, GetNextUID());
            slots.Add(newSlot);
        }
        /// <summary>
        /// Removes a property slot from this class.
        /// </summary>
        /// <param name="property">The property to remove. Cannot be null and must be a member of this class.</param>
        public void RemoveSlot(Property property)
        {
            ObjectHelper.CheckNotNull(property, "property");
            // SingleOrDefault throws if two slots point to the same property. AddSlot's duplicate
            // check is what prevents that.
            PropertySlotData slot = slots.Where(s => s is PropertySlotData).Cast<PropertySlotData>().Where(s => s.Property == property).SingleOrDefault();
            if (slot == null)
            {
                throw new InvalidOperationException("Internal error: The slot for this property does not exist!");
            }
            // Connections registered on the removed slot are left as they are. Disposing them is
            // up to the caller.
            slots.Remove(slot);
        }
        /// <summary>
        /// Only properties have slots that can be found by object. Any other object throws, and
        /// Single throws when the property has no slot.
        /// </summary>
        public override BaseSlotData GetSlot(BaseObject obj)
        {
            if (obj is Property)
            {
                Property prop = obj as Property;
                return slots.Where(s => s is PropertySlotData).Cast<PropertySlotData>().Where(s => s.Property == prop).Single();
            }
            else
            {
                throw new InvalidOperationException("Internal error: Invalid object, cannot return slot!");
            }
        }
        public override BaseSlotData GetSlot(long uid)
        {
            // Returns null when no slot has the key.
            return slots.Where(s => s.UID == uid).SingleOrDefault();
        }
        /// <summary>
        /// Returns the single class slot that RebuildSlots always adds.
        /// </summary>
        public BaseSlotData GetSlot()
        {
            return slots.Where(s => s is ClassSlotData).Single();
        }

        /// <summary>
        /// Gets the class.
        /// </summary>
        public override BaseObject Data { get { return contentClass; } }
        /// <summary>
        /// Gets the class.
        /// </summary>
        public ContentClass Class { get { return contentClass; } }
        /// <summary>
        /// Gets a list of class slots.
        /// </summary>
        public override IReadOnlyList<IBaseSlotData> Slots { get { return slots; } }
        /// <summary>
        /// Gets the name of this instance;
        /// </summary>
        public override string Name { get { return contentClass.ClassName.Value; } }
        /// <summary>
        /// Gets the type of the class.
        /// </summary>
        public ContentClassTypes Type { get { return contentClass.ClassType.Value; } }

        /// <summary>
        /// Read-only state comes from the model class and is not stored here.
        /// </summary>
        public override bool ReadOnly { get { return contentClass.ReadOnly; } }
    }
}
