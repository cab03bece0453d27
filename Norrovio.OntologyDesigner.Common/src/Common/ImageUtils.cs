/*
 * Maps content classes and property classes to icon key strings. The content-class overloads pick
 * one of five keys by ContentClassTypes and throw for any other value. The property path goes from
 * a Property through PropertyClassGuid.Value to a property class, whose ClassName string selects a
 * key, with "PropertyIcon" as the catch-all. These keys match the ones DocumentationProvider
 * stores for the same items.
 */
using System.ComponentModel;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Common {
    /// <summary>
    /// Has only static members and holds no state, so its methods can be called in any order.
    /// </summary>
    public class ImageUtils {
        //generic icons for content classes
        public static string GenerateContentClassIconKey(ContentClass obj) {
            // A null class gives an empty string rather than an icon key. Otherwise
            // obj.ClassType.Value is passed on, so an unsupported type throws from the overload
            // below.
            return obj == null ? "" : GenerateContentClassIconKey(obj.ClassType.Value);
        }

        /// <summary>
        /// Unlike DocumentationProvider.GetDocumentationFor(ContentClassTypes), which falls back to
        /// "ContentClassIcon", this overload throws InvalidEnumArgumentException for an unlisted
        /// value.
        /// </summary>
        public static string GenerateContentClassIconKey(ContentClassTypes type) {
            switch (type) {
                case ContentClassTypes.AbstractClass:
                    return "AbstractClassIcon";
                case ContentClassTypes.ContentClass:
                    return "ContentClassIcon";
                case ContentClassTypes.Interface:
                    return "InterfaceIcon";
                case ContentClassTypes.InnerContentClass:
                    return "InnerContentClassIcon";
                case ContentClassTypes.InnerContentInterface:
                    return "InnerContentInterfaceIcon";
                default:
                    throw new InvalidEnumArgumentException("Unsupported content class type.");
            }
        }

        public static string GeneratePropertyIconKey(Property property) {
            // Falls back to the generic "PropertyIcon" when the property is null or its class
            // reference is not set.
            return property != null && property.PropertyClassGuid.Value != null
                ? GeneratePropertyClassIconKey(property.PropertyClassGuid.Value)
                : "PropertyIcon";
        }

        /// <summary>
        /// Compares ClassName.Value against exact, case-sensitive strings. The thirty-one names
        /// match the keys registered in DocumentationProvider, and each returns the same icon key
        /// stored there; PropertyPropertyClass and any unlisted name both give "PropertyIcon".
        /// </summary>
        public static string GeneratePropertyClassIconKey(PropertyClass propClass) {
            ObjectHelper.CheckNotNull(propClass, "propClass");
            // A null ClassName.Value is not an error here: switching on a null string matches no
            // case and reaches default, giving "PropertyIcon".
            switch (propClass.ClassName.Value) {
                case "ShortStringPropertyClass":
                    return "TextboxIcon";
                case "LongStringPropertyClass":
                    return "TextboxMultilineIcon";
                case "HTMLPropertyClass":
                    return "HtmlIcon";
                case "IntegerPropertyClass":
                    return "IntegerIcon";
                case "FilePropertyClass":
                    return "FileIcon";
                case "FileFolderPropertyClass":
                    return "FolderPropertyIcon";
                case "FloatPropertyClass":
                    return "FloatIcon";
                case "PasswordPropertyClass":
                    return "PasswordBoxIcon";
                case "CheckBoxPropertyClass":
                    return "CheckboxIcon";
                case "CulturePropertyClass":
                    return "CulturePropertyIcon";
                case "InnerContentsPropertyClass":
                    return "InnerContentsIcon";
                case "DateTimePropertyClass":
                    return "DateTimeIcon";
                case "EnumerationPropertyClass":
                    return "EnumerationPropertyIcon";
                case "EnumerationsPropertyClass":
                    return "EnumerationsPropertyIcon";
                case "ContentChildPropertyClass":
                    return "ContentChildPropertyClassIcon";
                case "ContentChildrenPropertyClass":
                    return "ContentChildrenPropertyClassIcon";
                case "ContentParentPropertyClass":
                    return "ContentParentPropertyClassIcon";
                case "ContentParentsPropertyClass":
                    return "ContentParentsPropertyClassIcon";
                case "LinkPropertyClass":
                    return "LinkIcon";
                case "AccessPropertyClass":
                    return "UsersIcon";
                case "CommandPropertyClass":
                    return "CommandIcon";
                case "ContentClassPropertyClass":
                    return "ContentClassPropertyIcon";
                case "HeadingPropertyClass":
                    return "HeadingIcon";
                case "ContentClassesPropertyClass":
                    return "ClassesIcon";
                case "SettingsPropertyClass":
                    return "SettingsIcon";
                case "PropertyPropertyClass":
                    return "PropertyIcon";
                case "GuidPropertyClass":
                    return "GuidIcon";
                case "ContentRelativePropertyClass":
                    return "RelationIcon";
                case "ContentRelativesPropertyClass":
                    return "RelationsIcon";
                case "ObjectPropertyClass":
                    return "ObjectIcon";
                case "NodeParentPropertyClass":
                    return "NodeParentIcon";
                // Unknown names end up here instead of throwing, for example a misspelled
                // "ShortstringPropertyClass", unlike the content-class switch above.
                default:
                    return "PropertyIcon";
            }
        }
    }
}
