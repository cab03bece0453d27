/*
 * Supplies help text, an icon key and an optional preview image for the items an ontology designer
 * shows: content class types, property classes, property base class types and script types. Four
 * static dictionaries keyed by strings are filled once by the static constructor and then only
 * read by the GetDocumentationFor overloads. The enum-based lookups use the enum member's
 * ToString() name as the key, while property classes are looked up by their ClassName value. When
 * a key is not registered, each overload builds a new Documentation with a null description, no
 * image and a default icon key for that category, so the caller still gets an object to display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Common {
    /// <summary>
    /// All state lives in static read-only dictionaries, and the shown code changes their contents
    /// only during type initialization. Registered entries come back as the same shared instance on
    /// every call, while fallbacks are new instances each time, so two results are reference-equal
    /// only for registered entries.
    /// </summary>
    public static class DocumentationProvider {
        /// <summary>
        /// Keyed by ContentClassTypes member names, for example "AbstractClass", and read by
        /// GetDocumentationFor(ContentClassTypes).
        /// </summary>
        private static readonly Dictionary<string, Documentation> classTypes = new Dictionary<string, Documentation>();
        /// <summary>
        /// Keyed by literal property class names, matched against PropertyClass.ClassName.Value.
        /// These keys and their icon keys are the same names and results used by
        /// ImageUtils.GeneratePropertyClassIconKey, so adding a property class means updating both
        /// places to keep icons consistent.
        /// </summary>
        private static readonly Dictionary<string, Documentation> propertyClasses = new Dictionary<string, Documentation>();
        /// <summary>
        /// Keyed by PropertyBaseClassTypes member names; no entry in this table carries an image.
        /// </summary>
        private static readonly Dictionary<string, Documentation> propertyClassTypes = new Dictionary<string, Documentation>();
        /// <summary>
        /// Keyed by ScriptTypes member names.
        /// </summary>
        private static readonly Dictionary<string, Documentation> scriptTypes = new Dictionary<string, Documentation>();

        /// <summary>
        /// Static field initializers run before this body, so the four dictionaries exist when the
        /// Fill methods add to them, and the body runs once, before the first use of the class.
        /// Each Fill method uses Dictionary.Add, which throws ArgumentException on a repeated key.
        /// Thrown here, that surfaces as TypeInitializationException, and every later
        /// GetDocumentationFor call fails for the rest of the application's run.
        /// </summary>
        static DocumentationProvider() {
            // The four fills write to separate dictionaries, so their order does not change the
            // result.
            FillClassTypesDocumentation();
            FillPropertyClassesDocumentation();
            FillPropertyClassTypesDocumentation();
            FillScriptTypesDocumentation();
        }

        /// <summary>
        /// Registers one entry for each ContentClassTypes member named here. Each icon key equals
        /// what ImageUtils.GenerateContentClassIconKey returns for the same member, and none of
        /// these entries has an image.
        /// </summary>
        private static void FillClassTypesDocumentation() {
            classTypes.Add(ContentClassTypes.AbstractClass.ToString(), new Documentation("Abstract class for standard content objects. Abtract classes cannot be instatiated, but you can inherit from them.", "AbstractClassIcon", null));
            classTypes.Add(ContentClassTypes.ContentClass.ToString(), new Documentation("Class for standard content objects. Can inherit from any standard content class, like article, user, forumpost, product, order etc.", "ContentClassIcon", null));
            classTypes.Add(ContentClassTypes.InnerContentClass.ToString(), new Documentation("Class for inner content objects. Inner contents can only exist as part of a standard content. Typical usecase would be a content paragraphs or files in a image gallery. Where the whole articel would be a standard content object, but where each paragraph or image would be an inner content. You make innercontents part of standard content through the inner content property field.", "InnerContentClassIcon", null));
            classTypes.Add(ContentClassTypes.InnerContentInterface.ToString(), new Documentation("Interface for inner content objects.", "InnerContentInterfaceIcon", null));
            classTypes.Add(ContentClassTypes.Interface.ToString(), new Documentation("Interface for standard content objects.", "InterfaceIcon", null));
        }

        /// <summary>
        /// Registers thirty-one entries, the same class names that
        /// ImageUtils.GeneratePropertyClassIconKey switches on. Entries with a preview build a
        /// BitmapImage from a WPF pack URI naming a PNG under Images/Documentation in the
        /// Norrovio.OntologyDesigner.Common assembly. These image objects are constructed while the
        /// static constructor runs and are not frozen here, so WPF ties them to the thread that
        /// first touched this class.
        /// </summary>
        private static void FillPropertyClassesDocumentation() {
            propertyClasses.Add("ShortStringPropertyClass", new Documentation("This property stores a string value up to 255 characters long (ShortString). It uses a sinle line text box as a control. The underlying datavalue in the database can be indexed. It is also indexed in Lucene. NULL values are not supported.", "TextboxIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/ShortString.png"))));
            propertyClasses.Add("LongStringPropertyClass", new Documentation("This property stores a string value of unlimited length (LongString). It uses a multiline text box as a control. The underlying datavalue in the database can NOT be indexed. It is only indexed in Lucene. NULL values are not supported.", "TextboxMultilineIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/LongString.png"))));
            propertyClasses.Add("HTMLPropertyClass", new Documentation("This property is used to store HTML. The underlying datavalue is a LongString. It uses a HTML edtior as a control in the UI basd on TinyMCE. The property has built automatic logic to handle URLs, text indexing etc.", "HtmlIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/HTML.png"))));
            propertyClasses.Add("FilePropertyClass", new Documentation("This property can store a file. The field has built-in support for image and video filetypes. The files content will is indexed in Lucene.", "FileIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/File.png"))));
            // FileFolderPropertyClass uses the same File.png as FilePropertyClass, so both show an
            // identical preview image.
            propertyClasses.Add("FileFolderPropertyClass", new Documentation("This property can store multiple files. It supports upload one multiple files in one action. Internally the property inherits from the \"Inner contents\" property class. Each file uploaded is infact stored inside an inner content of type \"InnerFile\" that again has a property of type file.", "FolderPropertyIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/File.png"))));
            propertyClasses.Add("CheckBoxPropertyClass", new Documentation("This property stores a boolean value. Value is either true or false. It is displayed as a checkbox control. ", "CheckboxIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Checkbox.png"))));
            propertyClasses.Add("IntegerPropertyClass", new Documentation("This property stores a 32 bit integer value.", "IntegerIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Integer.png"))));
            propertyClasses.Add("DateTimePropertyClass", new Documentation("This property class is of type DateTime and a basic date time picker is used in the edit interface. The underlying datavalue is DateTimeDataValue. A value of 1800-01-01 00:00 is considered a null value. The null can be references \u201cUtils.DateTimeNull\u201d.", "DateTimeIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/DateTime.png"))));
            propertyClasses.Add("EnumerationPropertyClass", new Documentation("This property holds a single enumeration value. Radio buttons or drop down control. NULL values are not allowed.", "EnumerationPropertyIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Enumeration.png"))));
            propertyClasses.Add("EnumerationsPropertyClass", new Documentation("This property holds multiple enumaration values. Stored as integers in database and using bit arrays to convert to a collection of enumerations. It is very efficient in quering and is in many cases a lightweight alternative to relation fields.", "EnumerationsPropertyIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Enumerations.png"))));
            // HeadingPropertyClass passes no image, so Image is null for it and for every entry
            // from PasswordPropertyClass onward.
            propertyClasses.Add("HeadingPropertyClass", new Documentation("This property is for inserting headings and description to the content edit form.", "HeadingIcon", null));
            propertyClasses.Add("FloatPropertyClass", new Documentation("This property stores a 32 bit floating point value.", "FloatIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Float.png"))));
            propertyClasses.Add("InnerContentsPropertyClass", new Documentation("This property is used to hold multiple instances of inner content objects. For example an image gallery, or a series of conten tparagraphs of different types.", "InnerContentsIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/InnerContents.png"))));
            propertyClasses.Add("NodeParentPropertyClass", new Documentation("This property can be used to relate of another content node. The relation is done through a NodeId stored in the content class table. Internally this property class is of type Integer and uses a IntegerDataValue to store a NodeId. The relation is one-to-many but there is no matching property type for the opposite side of the relation. There are no query expressions to perform query joins over this relation type either. The advantage with this relation is that it is easy to set up and that it can be used by inner contents. A typical usage is the start node of a site.", "NodeParentIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/NodeParent.png"))));
            propertyClasses.Add("ContentParentPropertyClass", new Documentation("This property is used to relate one node to another node. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way. That means that you can define another property on the content you are relating to that will show the opposite side of the relation. If you delete the relation from one of the contents, the relation will also be removed from property on the other content. This property supports a single relation and can be use in relations of type: one to one, one to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentParentPropertyClassIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/ContentParent.png"))));
            propertyClasses.Add("ContentChildPropertyClass", new Documentation("This property is used to relate one node to another node. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way. That means that you can define another property on the content you are relating to that will show the opposite side of the relation. If you delete the relation from one of the contents, the relation will also be removed from property on the other content. This property supports a single relation and can be use in relations of type: one to one, one to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentChildPropertyClassIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/ContentChild.png"))));
            propertyClasses.Add("ContentChildrenPropertyClass", new Documentation("This property is used to relate one node to multiple other nodes. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way and can be used on relations of type: one to many and many to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentChildrenPropertyClassIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/ContentChildren.png"))));
            propertyClasses.Add("ContentParentsPropertyClass", new Documentation("This property is used to relate one node to multiple other nodes. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way and can be used on relations of type: one to many and many to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentParentsPropertyClassIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/ContentParents.png"))));
            propertyClasses.Add("LinkPropertyClass", new Documentation("This property is used to store a HTTP link. It can link to: Nothing, Email, External page, Internal page (node id), Internal url (any custom relative url).", "LinkIcon", new BitmapImage(new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Documentation/Link.png"))));
            // The description is one literal with \n\n between paragraphs. The three modes appear
            // as separate blocks only where the display keeps line breaks.
            propertyClasses.Add("PasswordPropertyClass", new Documentation("This is a property type for storing passwords. Internally it uses a ShortStringDataValue. The property can store the password in three modes:\n\nUnencrypted: The password is stored as plain text. This mode will expose the password if the database is compromised.\n\nEncrypted: In this mode the full password is stored in the database, but it is encrypted with a installation specific key that is stored separately from the database. In this mode it is still possible to retrieve the password if the database is compromised, but it is considerably more difficult. It requires access to the database, the WAF code files and in depth knowledge of the encryption routine in WAF. The passwords stored in this mode can be retrieved at any point if you are an administrator. If you want to preserve to possibility of sending a user a password he has forgotten and do not want to generate a new one, then this is the best mode.\n\nHashed. In this mode the password is hashed (and salted) so that the underlying password is never stored in full in the database. It is not possible to retrieve the password, in a compromised system as the full password is not stored. The disadvantage with this mode is that the original password can never be retrieved, you can only check if a given password generates the same hash code.", "PasswordBoxIcon", null));
            propertyClasses.Add("ContentClassPropertyClass", new Documentation("A reference to a content class. For internal use.", "ContentClassPropertyIcon", null));
            propertyClasses.Add("ContentClassesPropertyClass", new Documentation("A reference to multiple content classes. For internal use.", "ClassesIcon", null));
            propertyClasses.Add("PropertyPropertyClass", new Documentation("A reference to a property of another class. Mainly internal use. For internal use.", "PropertyIcon", null));
            propertyClasses.Add("AccessPropertyClass", new Documentation("A reference to a system user group or userdefined user group. For internal use.", "UsersIcon", null));
            propertyClasses.Add("CulturePropertyClass", new Documentation("A reference to a system culture. (LCID). For internal use.", "CulturePropertyIcon", null));
            // The two relative entries share the same description and differ only in icon key:
            // singular "RelationIcon" and plural "RelationsIcon".
            propertyClasses.Add("ContentRelativePropertyClass", new Documentation("Symmetric relation property. For future versions of Norrovio.", "RelationIcon", null));
            propertyClasses.Add("ContentRelativesPropertyClass", new Documentation("Symmetric relation property. For future versions of Norrovio.", "RelationsIcon", null));
            propertyClasses.Add("GuidPropertyClass", new Documentation("Field for holding a GUID value. (Internally stored as a string value)", "GuidIcon", null));
            propertyClasses.Add("CommandPropertyClass", new Documentation("Property for inserting a command button in the edit interface tok execute custom functions. See related setting.", "CommandIcon", null));
            propertyClasses.Add("ObjectPropertyClass", new Documentation("This is a property class for storing objects. Objects must be serializable and not too big. There is no specific limit on the size, but as the object is serialized as a 64 base encoded string and stored in the database an object larger than about 1 MB will start to have noticeable effects on the performance.", "ObjectIcon", null));
            propertyClasses.Add("SettingsPropertyClass", new Documentation("For internal use.", "SettingsIcon", null));
        }

        /// <summary>
        /// Covers PropertyBaseClassTypes members by enum name. The texts are separate literals that
        /// mostly repeat the matching propertyClasses entries, so editing a description in one
        /// table leaves the other unchanged. None of these entries sets an image.
        /// </summary>
        private static void FillPropertyClassTypesDocumentation() {
            propertyClassTypes.Add(PropertyBaseClassTypes.CheckBoxProperty.ToString(), new Documentation("This property stores a boolean value. Value is either true or false. It is displayed as a checkbox control. ", "CheckboxIcon", null));
            // Base types map onto property class documentation by meaning rather than by name.
            // Child reuses the ContentChildPropertyClass text and icon key, Parent reuses the
            // ContentParent one, and ParentRelation reuses the NodeParentPropertyClass text with
            // "NodeParentIcon".
            propertyClassTypes.Add(PropertyBaseClassTypes.Child.ToString(), new Documentation("This property is used to relate one node to another node. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way. That means that you can define another property on the content you are relating to that will show the opposite side of the relation. If you delete the relation from one of the contents, the relation will also be removed from property on the other content. This property supports a single relation and can be use in relations of type: one to one, one to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentChildPropertyClassIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.Children.ToString(), new Documentation("This property is used to relate one node to multiple other nodes. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way and can be used on relations of type: one to many and many to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentChildrenPropertyClassIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.DateTimeProperty.ToString(), new Documentation("This property class is of type DateTime and a basic date time picker is used in the edit interface. The underlying datavalue is DateTimeDataValue. A value of 1800-01-01 00:00 is considered a null value. The null can be references \"Utils.DateTimeNull\".", "DateTimeIcon", null));
            // Empty has a registered entry with an empty description and a null icon key, so
            // a lookup finds it and does not fall back to "PropertyIcon". Callers get a null
            // IconKey for this type.
            propertyClassTypes.Add(PropertyBaseClassTypes.Empty.ToString(), new Documentation("", null, null));
            propertyClassTypes.Add(PropertyBaseClassTypes.EnumerationsProperty.ToString(), new Documentation("This property holds multiple enumaration values. Stored as integers in database and using bit arrays to convert to a collection of enumerations. It is very efficient in quering and is in many cases a lightweight alternative to relation fields.", "EnumerationsPropertyIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.FileFolderProperty.ToString(), new Documentation("This property can store multiple files. It supports upload one multiple files in one action. Internally the property inherits from the \"Inner contents\" property class. Each file uploaded is infact stored inside an inner content of type \"InnerFile\" that again has a property of type file. ", "FolderPropertyIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.FileProperty.ToString(), new Documentation("This property can store a file. The field has built-in support for image and video filetypes. The files content will is indexed in Lucene.", "FileIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.FloatProperty.ToString(), new Documentation("This property stores a 32 bit floating point value. ", "FloatIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.HTMLProperty.ToString(), new Documentation("This property is used to store HTML. The underlying datavalue is a LongString. It uses a HTML edtior as a control in the UI basd on TinyMCE. The property has built automatic logic to handle URLs, text indexing etc.", "HtmlIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.InnerContents.ToString(), new Documentation("This property is used to hold multiple instances of inner content objects. For example an image gallery, or a series of conten tparagraphs of different types.", "InnerContentsIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.IntegerProperty.ToString(), new Documentation("This property stores a 32 bit integer value.", "IntegerIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.LongTextProperty.ToString(), new Documentation("This property stores a string value of unlimited length (LongString). It uses a multiline text box as a control. The underlying datavalue in the database can NOT be indexed. It is only indexed in Lucene. NULL values are not supported.", "TextboxMultilineIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.ObjectProperty.ToString(), new Documentation("This is a property class for storing objects. Objects must be serializable and not too big. There is no specific limit on the size, but as the object is serialized as a 64 base encoded string and stored in the database an object larger than about 1 MB will start to have noticeable effects on the performance.", "ObjectIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.Parent.ToString(), new Documentation("This property is used to relate one node to another node. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way. That means that you can define another property on the content you are relating to that will show the opposite side of the relation. If you delete the relation from one of the contents, the relation will also be removed from property on the other content. This property supports a single relation and can be use in relations of type: one to one, one to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentParentPropertyClassIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.ParentRelation.ToString(), new Documentation("This property can be used to relate of another content node. The relation is done through a NodeId stored in the content class table. Internally this property class is of type Integer and uses a IntegerDataValue to store a NodeId. The relation is one-to-many but there is no matching property type for the opposite side of the relation. There are no query expressions to perform query joins over this relation type either. The advantage with this relation is that it is easy to set up and that it can be used by inner contents. A typical usage is the start node of a site.", "NodeParentIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.Parents.ToString(), new Documentation("This property is used to relate one node to multiple other nodes. The relation is stored in a relation table that is defined separately in the semantics module. This relation type cannot be used on inner contents. The relation is two way and can be used on relations of type: one to many and many to many. You can perform join queries with this relation property. The relation can be set up to be specific to both culture and revision.", "ContentParentsPropertyClassIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.Relative.ToString(), new Documentation("Symmetric relation property. For future versions of Norrovio.", "RelationIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.Relatives.ToString(), new Documentation("Symmetric relation property. For future versions of Norrovio.", "RelationsIcon", null));
            propertyClassTypes.Add(PropertyBaseClassTypes.ShortTextProperty.ToString(), new Documentation("This property stores a string value up to 255 characters long (ShortString). It uses a sinle line text box as a control. The underlying datavalue in the database can be indexed. It is also indexed in Lucene. NULL values are not supported.", "TextboxIcon", null));
        }

        /// <summary>
        /// All three script entries share "ScriptIcon", the same key the fallback in
        /// GetDocumentationFor(ScriptTypes) uses.
        /// </summary>
        private static void FillScriptTypesDocumentation() {
            scriptTypes.Add(ScriptTypes.Internal.ToString(), new Documentation("Choose one of predefined scripts provided to you by Norrovio.", "ScriptIcon", null));
            scriptTypes.Add(ScriptTypes.Embedded.ToString(), new Documentation("Embed a script in the definition file.", "ScriptIcon", null));
            scriptTypes.Add(ScriptTypes.Project.ToString(), new Documentation("Use a script file in your project.", "ScriptIcon", null));
        }

        /// <summary>
        /// Converts the enum to its member name and looks it up. A value not added in
        /// FillClassTypesDocumentation, such as one cast from an integer outside the registered
        /// members, gets a fresh Documentation with a null Description, "ContentClassIcon" and no
        /// image. Unlike ImageUtils.GenerateContentClassIconKey, this overload does not throw for
        /// an unknown value.
        /// </summary>
        public static Documentation GetDocumentationFor(ContentClassTypes contentClassType) {
            // The key is rebuilt with ToString() for both the check and the read. Lookups only
            // succeed while this is the same conversion the Fill method used when adding the
            // entries.
            if (classTypes.ContainsKey(contentClassType.ToString())) {
                // Returns the stored instance itself; its properties have private setters, so
                // callers cannot change the shared entry through them.
                return classTypes[contentClassType.ToString()];
            }
            // A null Description, rather than an empty string, marks a missing entry. The Empty
            // base type is the one registered entry whose description is empty.
            return new Documentation(null, "ContentClassIcon", null);
        }

        /// <summary>
        /// Looks up by the ClassName.Value string, so two PropertyClass objects with the same name
        /// get the same shared entry. A null propertyClass throws NullReferenceException, and a
        /// null ClassName.Value makes ContainsKey throw ArgumentNullException. By contrast,
        /// ImageUtils.GeneratePropertyClassIconKey returns "PropertyIcon" for a null name.
        /// </summary>
        public static Documentation GetDocumentationFor(PropertyClass propertyClass) {
            // The dictionary uses the default string comparer, so matching is case-sensitive:
            // "shortstringpropertyclass" does not find the "ShortStringPropertyClass" entry.
            if (propertyClasses.ContainsKey(propertyClass.ClassName.Value)) {
                return propertyClasses[propertyClass.ClassName.Value];
            }
            // Uses the same icon key as the default branch of
            // ImageUtils.GeneratePropertyClassIconKey, so an unknown class shows the same icon in
            // both places.
            return new Documentation(null, "PropertyIcon", null);
        }

        /// <summary>
        /// Any PropertyBaseClassTypes value not added in FillPropertyClassTypesDocumentation gets a
        /// new entry with a null Description, "PropertyIcon" and no image.
        /// </summary>
        public static Documentation GetDocumentationFor(PropertyBaseClassTypes propertyBaseClassType) {
            if (propertyClassTypes.ContainsKey(propertyBaseClassType.ToString())) {
                return propertyClassTypes[propertyBaseClassType.ToString()];
            }
            return new Documentation(null, "PropertyIcon", null);
        }

        /// <summary>
        /// For script types, a miss differs from a hit only by its null Description, because the
        /// icon key is "ScriptIcon" either way.
        /// </summary>
        public static Documentation GetDocumentationFor(ScriptTypes scriptType) {
            if (scriptTypes.ContainsKey(scriptType.ToString())) {
                return scriptTypes[scriptType.ToString()];
            }
            return new Documentation(null, "ScriptIcon", null);
        }

        /// <summary>
        /// Holds the three values shown for a documented item, set only through the constructor.
        /// Any of them may be null: fallbacks pass a null description, many entries pass a null
        /// image, and the Empty base type passes a null icon key.
        /// </summary>
        public class Documentation {
            /// <summary>
            /// Stores the arguments as given, without validation.
            /// </summary>
            public Documentation(string description, string iconKey, ImageSource image) {
                Description = description;
                IconKey = iconKey;
                Image = image;
            }

            /// <summary>
            /// Help text: null for fallback results and empty for the Empty base type.
            /// </summary>
            public string Description { get; private set; }
            /// <summary>
            /// An icon name such as "TextboxIcon", not an image; ImageUtils produces the same names
            /// for the same items.
            /// </summary>
            public string IconKey { get; private set; }
            /// <summary>
            /// Preview picture; only property class entries set it, and only some of them.
            /// </summary>
            public ImageSource Image { get; private set; }
        }
    }
}
