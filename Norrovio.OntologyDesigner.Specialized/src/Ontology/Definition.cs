/*
 * Represents a whole ontology definition, the root that owns cultures, content classes and their
 * changes, enumerations and their changes, property classes and groups, relations and their
 * changes, diagrams, scripts, options and general changes. The constructor first creates the
 * metadata object, then each collection with this definition as parent, then the attribute values
 * for name, build, type, guid and the code generation targets. Through IDefinitionAccess it
 * exposes the raw name and type values. GetMetadata hands back the metadata object built in the
 * constructor.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public class Definition : BaseDefinition, IDefinitionAccess
    {
        public static readonly string XmlNodeName = "Definition";

        /// <summary>
        /// Created once in the constructor with this definition as owner and never reassigned, so
        /// GetMetadata always returns that same instance.
        /// </summary>
        private DefinitionMetadata metadata;
        /// <summary>
        /// These explicit interface members unwrap the typed values, so interface callers get a
        /// plain string and enum rather than value objects. They read the current value on each
        /// call.
        /// </summary>
        string IDefinitionAccess.Name { get { return Name.Value; } }
        DefinitionTypes IDefinitionAccess.Type { get { return Type.Value; } }

        protected override object GetMetadata()
        {
            return metadata;
        }
        
        /// <summary>
        /// newReadOnly has no default and is passed unchanged to the base definition.
        /// </summary>
        public Definition(bool newReadOnly)
            : base(XmlNodeName, newReadOnly)
        {
            metadata = new DefinitionMetadata(this);
            // Each collection below receives this definition as its parent container.
            Changes = new Changes(this);
            Cultures = new Cultures(this);
            ContentClasses = new ContentClasses(this);
            ContentClassChanges = new ContentClassChanges(this);
            Diagrams = new Diagrams(this);
            Enumerations = new Enumerations(this);
            EnumerationChanges = new EnumerationChanges(this);
            PropertyClasses = new PropertyClasses(this);
            PropertyGroups = new PropertyGroups(this);
            Relations = new Relations(this);
            RelationChanges = new RelationChanges(this);
            Scripts = new Scripts(this);
            Options = new Options(this);
            Name = new SimpleStringValue("Name", "Name", this, XmlStoragePlace.XmlAttribute);
            Build = new SimpleValue<int>("Build", "Build", this, XmlStoragePlace.XmlAttribute);
            // Type is given DefinitionTypes.Local as a final argument, which Name and Build lack.
            Type = new SimpleValue<DefinitionTypes>("Type", "Type", this, XmlStoragePlace.XmlAttribute, DefinitionTypes.Local);
            Guid = new GuidAttributeValue(this);

            // The code generation settings that follow are kept as XML attributes. They are mostly
            // strings, paired as a path and a project for controllers, core models, API models and
            // TypeScript, while CoreServerProject has a project only.
            CoreServerProject = new SimpleStringValue("CoreServerProject", "CoreServerProject", this, XmlStoragePlace.XmlAttribute);
            ControllerGenerationPath = new SimpleStringValue("ControllerGenerationPath", "ControllerGenerationPath", this, XmlStoragePlace.XmlAttribute);
            ControllerGenerationProject = new SimpleStringValue("ControllerGenerationProject", "ControllerGenerationProject", this, XmlStoragePlace.XmlAttribute);
            CoreModelGenerationPath = new SimpleStringValue("CoreModelGenerationPath", "CoreModelGenerationPath", this, XmlStoragePlace.XmlAttribute);
			CoreModelGenerationProject = new SimpleStringValue("CoreModelGenerationProject", "CoreModelGenerationProject", this, XmlStoragePlace.XmlAttribute);
            
            APIModelGenerationPath = new SimpleStringValue("APIModelGenerationPath", "APIModelGenerationPath", this, XmlStoragePlace.XmlAttribute);
			APIModelGenerationProject = new SimpleStringValue("APIModelGenerationProject", "APIModelGenerationProject", this, XmlStoragePlace.XmlAttribute);
            // GenerateTypescript is the one boolean among these settings. It sits beside the
            // TypeScript path and project, but nothing in this class links the flag to them.
            GenerateTypescript = new SimpleValue<bool>("GenerateTypescript", "GenerateTypescript", this, XmlStoragePlace.XmlAttribute);
			TypeScriptGenerationPath = new SimpleStringValue("TypeScriptGenerationPath", "TypeScriptGenerationPath", this, XmlStoragePlace.XmlAttribute);
			TypeScriptGenerationProject = new SimpleStringValue("TypeScriptGenerationProject", "TypeScriptGenerationProject", this, XmlStoragePlace.XmlAttribute);
        }


        public Changes Changes { get; private set; }
        public Cultures Cultures { get; private set; }
        public ContentClasses ContentClasses { get; private set; }
        public ContentClassChanges ContentClassChanges { get; private set; }
        public Diagrams Diagrams { get; private set; }
        public Enumerations Enumerations { get; private set; }
        public EnumerationChanges EnumerationChanges { get; private set; }
        public PropertyClasses PropertyClasses { get; private set; }
        public PropertyGroups PropertyGroups { get; private set; }
        public Relations Relations { get; private set; }
        public RelationChanges RelationChanges { get; private set; }
        public Scripts Scripts { get; private set; }
        public Options Options { get; private set; }
        public BaseTypedValue<string> Name { get; private set; }
        public BaseTypedValue<int> Build { get; private set; }
        public BaseTypedValue<DefinitionTypes> Type { get; private set; }
        public GuidAttributeValue Guid { get; private set; }
        public SimpleStringValue CoreServerProject { get; private set; }
		public SimpleStringValue ControllerGenerationPath { get; private set; }
		public SimpleStringValue ControllerGenerationProject { get; private set; }
		public SimpleStringValue CoreModelGenerationPath { get; private set; }
		public SimpleStringValue CoreModelGenerationProject { get; private set; }
        public SimpleStringValue APIModelGenerationPath { get; private set; }
        public SimpleStringValue APIModelGenerationProject { get; private set; }
        public BaseTypedValue<bool> GenerateTypescript { get; private set; }
        public SimpleStringValue TypeScriptGenerationPath { get; private set; }	
		public SimpleStringValue TypeScriptGenerationProject { get; private set; }	

        public override string FriendlyName
        {
            get { return "Definition"; }
        }
    }
}
