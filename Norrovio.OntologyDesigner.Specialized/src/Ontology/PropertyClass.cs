/*
 * Models a property class and the collection that holds such classes. PropertyClass takes its
 * identity from the inherited Guid and, in its constructor, wires a set of named values to itself,
 * each bound to an XML name. The code templates live in the main document, and IsSpecial lives in
 * the new document with a default of false. PropertyClasses registers a single child kind, so each
 * PropertyClass element it reads is built by a factory that passes on the collection's read-only
 * state.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class PropertyClass : BaseGuidItem
    {
        public static readonly string XmlNodeName = "PropertyClass";

        /// <summary>
        /// The identity is the text of the inherited Guid value, not Name, so renaming a property
        /// class leaves its UniqueObject unchanged.
        /// </summary>
        public override string UniqueObject
        {
            get { return Guid.Value.ToString(); }
        }

        public Globalization Globalization { get; private set; }

        public BaseTypedValue<PropertyBaseClassTypes> BaseClass { get; private set; }
        public BaseTypedValue<string> ClassName { get; private set; }
        public BaseTypedValue<bool> IsSpecial { get; private set; }
        public BaseTypedValue<string> Namespace { get; private set; }
        public BaseTypedValue<string> Template { get; private set; }
        public BaseTypedValue<string> InterfaceTemplate { get; private set; }
        public BaseTypedValue<string> TemplateAPI { get; private set; }
        public BaseTypedValue<string> TemplateTypeScript { get; private set; }
        public BaseTypedValue<string> ODataTemplate { get; private set; }
        public BaseTypedValue<string> Name { get; private set; }

        public PropertyClass(bool newReadOnly = false) : base(XmlNodeName, newReadOnly)
        {
            BaseClass = new SimpleValue<PropertyBaseClassTypes>("BaseClass", "BaseClass", this);
            ClassName = new SimpleStringValue("ClassName", "ClassName", this);
            Globalization = new Globalization(this);
            Name = new SimpleStringValue("Name", "Name", this);
            Namespace = new SimpleStringValue("Namespace", "Namespace", this);
            // The five template values pass XmlStoragePlace.MainDocument; the other string values
            // use the shorter constructor and whatever place it picks.
            Template = new SimpleStringValue("Template", "Template", this, XmlStoragePlace.MainDocument);
            TemplateAPI = new SimpleStringValue("TemplateAPI", "TemplateAPI", this, XmlStoragePlace.MainDocument);
            TemplateTypeScript = new SimpleStringValue("TemplateTypeScript", "TemplateTypeScript", this,
                XmlStoragePlace.MainDocument);
            InterfaceTemplate = new SimpleStringValue("InterfaceTemplate", "InterfaceTemplate", this,
                XmlStoragePlace.MainDocument);
            ODataTemplate = new SimpleStringValue("ODataTemplate", "ODataTemplate", this,
                XmlStoragePlace.MainDocument);
            IsSpecial = new SimpleValue<bool>("IsSpecial", "IsSpecial", this, XmlStoragePlace.NewDocument, false);
        }

        /// <summary>
        /// Display text is built from Name, e.g. Name "Address" gives "Property class Address".
        /// </summary>
        public override string FriendlyName
        {
            get { return "Property class " + Name.Value; }
        }
    }

    public class PropertyClasses : BaseTypedItemCollection<PropertyClass>
    {
        public static readonly string XmlNodeName = "PropertyClasses";

        private readonly System.Collections.Generic.IEnumerable<BaseChildInfo> childInfos;


        protected override System.Collections.Generic.IEnumerable<BaseChildInfo> ChildInfos { get { return childInfos; } }

        public PropertyClasses(BaseValueItemContainer newParent) : base(XmlNodeName, "PropertyClasses", newParent)
        {
            // The lambda reads ReadOnly each time it runs, so a child created while the collection
            // is read-only is created read-only too.
            childInfos = new BaseChildInfo[]
            {
                new ChildInfo<PropertyClass>(PropertyClass.XmlNodeName, () => new PropertyClass(ReadOnly))
            };
        }

        public override string FriendlyName
        {
            get { return "Property classes"; }
        }
    }
}
