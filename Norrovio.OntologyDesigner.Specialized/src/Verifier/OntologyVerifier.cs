/*
 * Assembles the tree of validation rules for an ontology definition and exposes its root as
 * DefinitionRule. The constructor builds one rule set per kind of element, innermost first. It
 * nests each set inside its parent through collection rules, so the definition's rules reach
 * content classes, cultures, enumerations, property classes, property groups and relations, and
 * from there properties, data values and enumeration values. Two private helpers climb from a
 * property or a data value to its owning content class and gather members across that class's
 * inheritance chain; the name-uniqueness rules receive them as delegates. The settings rules find
 * their expected entries through the SettingsRepository passed to the constructor.
 */
using System.Collections.Generic;
using System.Linq;

using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules;

namespace Norrovio.OntologyDesigner.Specialized.Verifier
{
    /// <summary>
    /// Keeps no state besides the finished rule tree, and cannot be built without a
    /// SettingsRepository because the settings and forbidden-name rules capture it.
    /// </summary>
    public class OntologyVerifier
    {
        /// <summary>
        /// Root of the rule tree and the class's only public member; the constructor assigns it
        /// once, and the private setter keeps outside code from swapping it.
        /// </summary>
        public BaseRule<OntologyDesigner.Specialized.Ontology.Definition> DefinitionRule { get; private set; }

        /// <summary>
        /// Returns the properties of the given property's own content class followed by those of
        /// each ancestor, nearest first, and the given property is itself in the result. The
        /// property-name uniqueness rule receives this method as its source of names to compare
        /// against.
        /// </summary>
        private IEnumerable<OntologyDesigner.Specialized.Ontology.Property> GetInheritedProperties(OntologyDesigner.Specialized.Ontology.Property property)
        {
            // The 'as' cast yields null both when ParentCollection is null and when it is some
            // other collection type, so a detached property also fails the check below.
            OntologyDesigner.Base.Ontology.BaseSubItem propertiesCollection = property.ParentCollection as OntologyDesigner.Specialized.Ontology.Properties;

            if (propertiesCollection == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            // The owner of the Properties collection must be a ContentClass; any other parent
            // counts as a corrupted model and throws.
            OntologyDesigner.Specialized.Ontology.ContentClass contentClass = propertiesCollection.Parent as OntologyDesigner.Specialized.Ontology.ContentClass;

            if (contentClass == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            List<OntologyDesigner.Specialized.Ontology.Property> allProperties = new List<OntologyDesigner.Specialized.Ontology.Property>();

            // Walks up the inheritance chain one base class per pass, starting with the property's
            // own class; the loop ends when InheritGuid.Value yields null for the root class, or
            // when a chain points back to a class that has already been visited.
            HashSet<OntologyDesigner.Specialized.Ontology.ContentClass> visitedClasses = new HashSet<OntologyDesigner.Specialized.Ontology.ContentClass>();
            while (contentClass != null && visitedClasses.Add(contentClass))
            {
                // Includes the starting class itself, so a property is compared with its siblings
                // as well as with inherited properties.
                allProperties.AddRange(contentClass.Properties);

                // For a chain C -> B -> A, the list holds C's properties, then B's, then A's, and
                // the walk stops after A.
                contentClass = contentClass.InheritGuid.Value;
            }

            return allProperties;
        }

        /// <summary>
        /// Performs the same upward walk as GetInheritedProperties but starts one level lower: data
        /// value, its DataValues collection, the owning property, that property's Properties
        /// collection, then the content class. Each of the four casts must succeed, or an
        /// InvalidOperationException is thrown.
        /// </summary>
        private IEnumerable<OntologyDesigner.Specialized.Ontology.BaseDataValue> GetInheritedDataValues(OntologyDesigner.Specialized.Ontology.BaseDataValue dataValue)
        {
            OntologyDesigner.Base.Ontology.BaseSubItem dataValuesCollection = dataValue.ParentCollection as OntologyDesigner.Specialized.Ontology.DataValues;

            if (dataValuesCollection == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            OntologyDesigner.Specialized.Ontology.Property parentProperty = dataValuesCollection.Parent as OntologyDesigner.Specialized.Ontology.Property;

            if (parentProperty == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            OntologyDesigner.Base.Ontology.BaseSubItem propertiesCollection = parentProperty.ParentCollection as OntologyDesigner.Specialized.Ontology.Properties;

            if (propertiesCollection == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            OntologyDesigner.Specialized.Ontology.ContentClass contentClass = propertiesCollection.Parent as OntologyDesigner.Specialized.Ontology.ContentClass;

            if (contentClass == null)
            {
                // This should never happen. This means that somewhere in code we're messing with the things we should not.

                throw new System.InvalidOperationException("Internal error: corrupted definition!");
            }

            List<OntologyDesigner.Specialized.Ontology.BaseDataValue> allValues = new List<OntologyDesigner.Specialized.Ontology.BaseDataValue>();

            // The same visited-set guard as in GetInheritedProperties keeps a circular InheritGuid
            // chain from looping forever.
            HashSet<OntologyDesigner.Specialized.Ontology.ContentClass> visitedClasses = new HashSet<OntologyDesigner.Specialized.Ontology.ContentClass>();
            while (contentClass != null && visitedClasses.Add(contentClass))
            {
                // Gathers the data values of every property of each class in the chain, not only
                // those of the property that owns the starting value. For example, class C with P1
                // holding a and b and P2 holding c, whose base holds P3 with d, yields a, b, c, d.
                allValues.AddRange(contentClass.Properties.SelectMany(p => p.DataValues));

                contentClass = contentClass.InheritGuid.Value;
            }

            return allValues;
        }

        /// <summary>
        /// Builds the sets from the leaves upward because each CollectionRule needs its inner set
        /// to exist already: data values before properties, properties before content classes, and
        /// every element set before the Definition root. The lambdas capture settingsRepository
        /// itself, so its provider properties are read each time a settings rule runs, not once
        /// here.
        /// </summary>
        public OntologyVerifier(SettingsRepository settingsRepository)
        {
            // The name pattern requires a lowercase ASCII letter or underscore first, then at most
            // 199 lowercase letters, digits or underscores, so lengths 1 to 200 pass. For example,
            // 'max_len2' matches, 'Name' fails on the capital and '2a' fails on the leading digit.
            // Uniqueness is judged against GetInheritedDataValues, so a clash with any data value
            // in the class or its ancestors is an error.
            RuleSet<OntologyDesigner.Specialized.Ontology.BaseDataValue> dataValueRules = new RuleSet<OntologyDesigner.Specialized.Ontology.BaseDataValue>()
            {
                new UniqueValueRule
                <OntologyDesigner.Specialized.Ontology.BaseDataValue, string>(
                    this.GetInheritedDataValues,
                    dv => dv.Name,
                    "Data value names should be unique in the property and all its base class' properties!",
                    IssueLevels.Error
                ),
                new UniqueSlotNamesRule(),
                new ValueMatchesExpressionRule
                <OntologyDesigner.Specialized.Ontology.BaseDataValue>(
                    dv => dv.Name,
                    @"^[a-z_][a-z0-9_]{0,199}$",
                    "Data value name doesn't match data value naming rules!",
                    IssueLevels.Error
                )
            };

            // Code names must be unique across GetInheritedProperties' result. Inside the
            // ConsequentRules group, the property-class null rule comes before the settings rules,
            // whose lookups dereference p.PropertyClassGuid.Value.Guid.Value. When a settings
            // provider is null, the lookup lambda returns null instead of calling GetInfos. The
            // last entry applies dataValueRules to each item of p.DataValues.
            RuleSet<OntologyDesigner.Specialized.Ontology.Property> propertyRules = new RuleSet<OntologyDesigner.Specialized.Ontology.Property>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.Property>(
                    p => p.CodeName,
                    "Property name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new UniqueValueRule
                <OntologyDesigner.Specialized.Ontology.Property, string>(
                    this.GetInheritedProperties,
                    p => p.CodeName,
                    "Property name should be unique in the class and all its base classes!",
                    IssueLevels.Error
                ),
                new ForbiddenPropertyNameRule(settingsRepository),
                new EnumFlagsDataValueSlotsRule(),
                new ConsequentRules
                <OntologyDesigner.Specialized.Ontology.Property>()
                {
                    new PropertyClassNotNullRule(),
                    new DataValuesValidRule(),
                    new SettingsValidRule
                    <OntologyDesigner.Specialized.Ontology.Property>(
                        p => p.Settings,
                        p => settingsRepository.PropertySettingsProvider == null ? null :
                            settingsRepository.PropertySettingsProvider.GetInfos(p.PropertyClassGuid.Value.Guid.Value)
                    ),
                    new SettingsValidRule
                    <OntologyDesigner.Specialized.Ontology.Property>(
                        p => p.RuntimeSettings,
                        p => settingsRepository.PropertyRuntimeSettingsProvider == null ? null :
                            settingsRepository.PropertyRuntimeSettingsProvider.GetInfos(p.PropertyClassGuid.Value.Guid.Value)
                    ),
                    new RelationSettingRule(),
                    new PropertyBaseTypeRule(),
                    new EnumerationPropertyRule()
                },
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Property, OntologyDesigner.Specialized.Ontology.BaseDataValue>(
                    p => p.DataValues,
                    dataValueRules
                )
            };

            // Settings lookups here are keyed by c.ClassType.Value, whereas property lookups use
            // the property class GUID. Property rules are reached only through the CollectionRule
            // over c.Properties, so they are nested under each content class rather than
            // registered at the root.
            RuleSet<OntologyDesigner.Specialized.Ontology.ContentClass> contentClassRules = new RuleSet<OntologyDesigner.Specialized.Ontology.ContentClass>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.ContentClass>(
                    c => c.ClassName,
                    "Content class name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new PropertiesLoadByDefaultRule(),
                new SettingsValidRule
                <OntologyDesigner.Specialized.Ontology.ContentClass>(
                    c => c.Settings,
                    c => settingsRepository.ContentClassSettingsProvider == null ? null :
                        settingsRepository.ContentClassSettingsProvider.GetInfos(c.ClassType.Value)
                ),
                new SettingsValidRule
                <OntologyDesigner.Specialized.Ontology.ContentClass>(
                    c => c.RuntimeSettings,
                    c => settingsRepository.ContentClassRuntimeSettingsProvider == null ? null :
                        settingsRepository.ContentClassRuntimeSettingsProvider.GetInfos(c.ClassType.Value)
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.ContentClass, OntologyDesigner.Specialized.Ontology.Property>(
                    c => c.Properties,
                    propertyRules
                ),
                new ClassPropertyRelationEndpointRule(),
                new RequireBaseClassRule(),
                new ContentClassNamespaceRules(),
                new ClassReplaceRule()
            };

            // Cultures are checked only for a valid LCID.
            RuleSet<OntologyDesigner.Specialized.Ontology.Culture> cultureRules = new RuleSet<OntologyDesigner.Specialized.Ontology.Culture>()
            {
                new ValidLCIDRule
                <OntologyDesigner.Specialized.Ontology.Culture>(
                    c => c.LCID,
                    "LCID value is invalid!",
                    IssueLevels.Error
                )
            };

            // Each enumeration value needs both a unique integer Value and a unique CodeName among
            // its enumeration's values. For example, two values both numbered 3 give an error even
            // when their names differ, and two named Red give one even when their numbers differ.
            RuleSet<OntologyDesigner.Specialized.Ontology.EnumerationValue> enumValueRules = new RuleSet<OntologyDesigner.Specialized.Ontology.EnumerationValue>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.EnumerationValue>(
                    ev => ev.CodeName,
                    "Enumeration value should match C# naming convention!",
                    IssueLevels.Error
                ),
                new CollectionWideUniqueValueRule
                <OntologyDesigner.Specialized.Ontology.EnumerationValue, int>(
                    e => e.Value,
                    "Enumeration value should be unique among other values in enumeration!",
                    IssueLevels.Error
                ),
                new CollectionWideUniqueValueRule
                <OntologyDesigner.Specialized.Ontology.EnumerationValue, string>(
                    e => e.CodeName,
                    "Enumeration value name should be unique among other values in enumeration!",
                    IssueLevels.Error
                )
            };

            // enumValueRules are applied through e.EnumerationValues, so enumeration values are
            // verified only as members of their enumeration.
            RuleSet<OntologyDesigner.Specialized.Ontology.Enumeration> enumRules = new RuleSet<OntologyDesigner.Specialized.Ontology.Enumeration>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.Enumeration>(
                    e => e.CodeName,
                    "Enumeration name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Enumeration, OntologyDesigner.Specialized.Ontology.EnumerationValue>(
                    e => e.EnumerationValues,
                    enumValueRules
                ),
                new EnumerationNamespaceRules()
            };

            // Property classes are checked for a C#-style class name and by
            // PropertyClassNamespaceRules.
            RuleSet<OntologyDesigner.Specialized.Ontology.PropertyClass> classRules = new RuleSet<OntologyDesigner.Specialized.Ontology.PropertyClass>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.PropertyClass>(
                    pc => pc.ClassName,
                    "Property class name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new PropertyClassNamespaceRules()
            };

            // Property group settings are resolved by pg.Type.Value, with the same null-provider
            // fallback used for properties and content classes.
            RuleSet<OntologyDesigner.Specialized.Ontology.PropertyGroup> groupRules = new RuleSet<OntologyDesigner.Specialized.Ontology.PropertyGroup>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.PropertyGroup>(
                    pg=> pg.Name,
                    "Property group name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new SettingsValidRule
                <OntologyDesigner.Specialized.Ontology.PropertyGroup>(
                    pg => pg.Settings,
                    pg => settingsRepository.PropertyGroupSettingsProvider == null ? null :
                        settingsRepository.PropertyGroupSettingsProvider.GetInfos(pg.Type.Value)
                ),
                new SettingsValidRule
                <OntologyDesigner.Specialized.Ontology.PropertyGroup>(
                    pg => pg.RuntimeSettings,
                    pg => settingsRepository.PropertyGroupRuntimeSettingsProvider == null ? null :
                        settingsRepository.PropertyGroupRuntimeSettingsProvider.GetInfos(pg.Type.Value)
                ),
            };

            // A blank TableName is reported at Warning level, while every other rule here that
            // takes a message uses Error.
            RuleSet<OntologyDesigner.Specialized.Ontology.Relation> relationRules = new RuleSet<OntologyDesigner.Specialized.Ontology.Relation>()
            {
                new ValidCodenameRule
                <OntologyDesigner.Specialized.Ontology.Relation>(
                    r=> r.ClassName,
                    "Relation name should match C# naming convention!",
                    IssueLevels.Error
                ),
                new NotEmptyStringValueRule
                <OntologyDesigner.Specialized.Ontology.Relation>(
                    r=> r.TableName,
                    "Relation table name should not be blank!",
                    IssueLevels.Warning
                ),
                new RelationNamespaceRules()
            };

            // The root set checks the definition's own GUID and runs UniqueGuidsRule, then fans
            // out through one CollectionRule per top-level collection of the definition. Each of
            // those rules pairs a collection selector with the set built above for that element
            // type.
            this.DefinitionRule = new RuleSet<OntologyDesigner.Specialized.Ontology.Definition>()
            {
                new GuidValueValidRule
                <OntologyDesigner.Specialized.Ontology.Definition>(
                    def => def.Guid,
                    "Invalid definition GUID",
                    IssueLevels.Error
                ),
                new UniqueGuidsRule(),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.ContentClass>(
                    def => def.ContentClasses,
                    contentClassRules
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.Culture>(
                    def => def.Cultures,
                    cultureRules
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.Enumeration>(
                    def => def.Enumerations,
                    enumRules
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.PropertyClass>(
                    def => def.PropertyClasses,
                    classRules
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.PropertyGroup>(
                    def => def.PropertyGroups,
                    groupRules
                ),
                new CollectionRule
                <OntologyDesigner.Specialized.Ontology.Definition, OntologyDesigner.Specialized.Ontology.Relation>(
                    def => def.Relations,
                    relationRules
                )
            };
        }
    }
}
