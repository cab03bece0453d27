/*
 * Models a property group and the collection of groups. Unlike PropertyClass, PropertyGroup
 * derives from BaseCollectionItem and creates its own GuidAttributeValue, which supplies its
 * UniqueObject. Beside a name, a group type and globalization data, it holds two separate Settings
 * lists stored under the XML names Settings and RuntimeSettings. PropertyGroups builds each
 * PropertyGroup child through a factory that hands on the collection's read-only state.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyGroup : BaseCollectionItem
    {
        public static readonly string XmlNodeName = "PropertyGroup";

        /// <summary>
        /// Guid here is the group's own GuidAttributeValue property, so identity follows that
        /// attribute rather than Name.
        /// </summary>
        public override string UniqueObject
        {
            get { return Guid.Value.ToString(); }
        }

        public Globalization Globalization { get; private set; }
        public Settings Settings { get; private set; }
        public Settings RuntimeSettings { get; private set; }

        public GuidAttributeValue Guid { get; private set; }
        public BaseTypedValue<PropertyGroupTypes> Type { get; private set; }

        public BaseTypedValue<string> Name { get; private set; }

        public PropertyGroup(bool newReadOnly) : base(XmlNodeName, newReadOnly)
        {
            Globalization = new Globalization(this);
            Guid = new GuidAttributeValue(this);
            Name = new SimpleStringValue("Name", "Name", this);
            // Settings and RuntimeSettings are distinct instances with different XML names, so an
            // entry added to one does not appear in the other.
            Settings = new Settings("Settings", "Settings", this);
            RuntimeSettings = new Settings("RuntimeSettings", "RuntimeSettings", this);
            Type = new SimpleValue<PropertyGroupTypes>("Type", "Type", this);
        }

        public override string FriendlyName
        {
            get { return "Property group " + Name.Value; }
        }
    }

    public class PropertyGroups : BaseTypedItemCollection<PropertyGroup>
    {
        public static readonly string XmlNodeName = "PropertyGroups";

        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        public PropertyGroups(BaseValueItemContainer newParent) : base(XmlNodeName, "PropertyGroups", newParent)
        {
            // The single child entry maps the PropertyGroup element name to a factory that reads
            // ReadOnly at creation time.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<PropertyGroup>(PropertyGroup.XmlNodeName, () => new PropertyGroup(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            get { return "Property groups"; }
        }
    }
}
