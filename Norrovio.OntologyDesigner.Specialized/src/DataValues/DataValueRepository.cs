/*
 * Works out which data values a property needs from its base class, then brings an existing data
 * value collection into line with that set. GetRequirements turns a PropertyClass's base class
 * into a list of DataValueRequirement objects. Each pairs a key and an exact data value type with
 * a factory and a name function. FixDataValues takes such a list, keeps the values that match on
 * key and type, creates the ones that are absent, and removes and disposes the rest. The two
 * methods share nothing but the requirement list, so FixDataValues acts on whatever list it is
 * handed, null included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;

namespace Norrovio.OntologyDesigner.Specialized.DataValues
{
    public static class DataValueRepository
    {
        /// <summary>
        /// Builds the requirements for one property: the switch on the base class picks the data
        /// value type. Every requirement captures propertyName, so its factory and its GetName give
        /// the same snake-case name. Most base classes yield one requirement keyed "Value",
        /// FileProperty yields six, and Empty and base classes without a case yield none. Nothing
        /// is created here; data values are built only when a caller invokes Create.
        /// </summary>
        public static List<DataValueRequirement> GetRequirements(PropertyClass basePropertyClass, string propertyName)
        {
            // Only basePropertyClass is checked; propertyName goes on to NameHelper unchecked.
            ObjectHelper.CheckNotNull(basePropertyClass, "basePropertyClass");
            
            var result = new List<DataValueRequirement>();

            // A value with no named member falls through the switch and yields an empty list.
            var baseClass = basePropertyClass.BaseClass.Value;
            switch (baseClass)
            {
                case PropertyBaseClassTypes.EnumerationsProperty:
                    // In each factory, Key = { Value = key } is a nested object initializer: it
                    // sets Value on the Key object the new data value already holds rather than
                    // assigning a new Key. Name is set the same way. Every data value constructor
                    // in this method gets false.
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(EnumFlagsDataValue),
                        key => new EnumFlagsDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                case PropertyBaseClassTypes.CheckBoxProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(BooleanDataValue),
                        key => new BooleanDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                case PropertyBaseClassTypes.IntegerProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(IntDataValue),
                        key => new IntDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                case PropertyBaseClassTypes.FloatProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(FloatDataValue),
                        key => new FloatDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                case PropertyBaseClassTypes.ShortTextProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(ShortStringDataValue),
                        key => new ShortStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                // HTMLProperty and LongTextProperty share one case, so they get identical
                // requirements.
                case PropertyBaseClassTypes.HTMLProperty:
                case PropertyBaseClassTypes.LongTextProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(LongStringDataValue),
                        key => new LongStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                case PropertyBaseClassTypes.DateTimeProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(DateTimeDataValue),
                        key => new DateTimeDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                // ParentRelation gets the same shape as IntegerProperty: a single IntDataValue
                // under "Value".
                case PropertyBaseClassTypes.ParentRelation:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(IntDataValue),
                        key => new IntDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                // ObjectProperty uses the same LongStringDataValue requirement as the long-text
                // case.
                case PropertyBaseClassTypes.ObjectProperty:
                    result.Add(new DataValueRequirement(
                        "Value",
                        typeof(LongStringDataValue),
                        key => new LongStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName) }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName)));
                    break;
                // FileProperty is the only case with more than one requirement: six, each under
                // its own key. Each passes its own suffix to CamelCaseToSnakeCase, so the names
                // differ. Bytes is a FloatDataValue, and Reference, whose suffix is "int", is an
                // IntDataValue.
                case PropertyBaseClassTypes.FileProperty:
                    //0 filename
                    result.Add(new DataValueRequirement(
                        "Filename",
                        typeof(ShortStringDataValue),
                        key => new ShortStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "filename") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "filename")));
                    //1 type
                    result.Add(new DataValueRequirement(
                        "Type",
                        typeof(ShortStringDataValue),
                        key => new ShortStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "type_name") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "type_name")));
                    //2 extension
                    result.Add(new DataValueRequirement(
                        "Extension",
                        typeof(ShortStringDataValue),
                        key => new ShortStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "extension") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "extension")));
                    //3 bytes
                    result.Add(new DataValueRequirement(
                        "Bytes",
                        typeof(FloatDataValue),
                        key => new FloatDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "bytes") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "bytes")));
                    //4 file info
                    result.Add(new DataValueRequirement(
                        "Info",
                        typeof(LongStringDataValue),
                        key => new LongStringDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "info") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "info")));
                    //5 reference
                    result.Add(new DataValueRequirement(
                        "Reference",
                        typeof(IntDataValue),
                        key => new IntDataValue(false)
                        {
                            Key = { Value = key },
                            Name = { Value = NameHelper.CamelCaseToSnakeCase(propertyName, "int") }
                        },
                        () => NameHelper.CamelCaseToSnakeCase(propertyName, "int")));
                    break;
                // Empty is listed by name but, like unlisted values, adds nothing, so
                // FixDataValues given this empty list removes every data value.
                case PropertyBaseClassTypes.Empty:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Makes dataValues hold exactly one matching value per requirement and nothing else, and
        /// returns true if anything was added or removed. A match needs both the requirement key
        /// and the exact runtime type, so a value with the right key but a different class counts
        /// as missing. Example: a property switched from ShortTextProperty to IntegerProperty still
        /// holds a ShortStringDataValue keyed "Value". The lookup misses it, so an IntDataValue is
        /// created and added. The removal pass then logs, removes and disposes the old string
        /// value, and the method returns true.
        /// </summary>
        public static bool FixDataValues(
            Ontology.DataValues dataValues,
            List<DataValueRequirement> requirements,
            Action<BaseObject, string> logAction = null)
        {
            var result = false;
            // Collects the values to keep; anything in dataValues that is not in this list is
            // removed afterwards.
            var validDataValues = new List<BaseDataValue>();

            // With null requirements nothing is kept, so every existing data value is removed.
            if (requirements != null)
            {
                foreach (var requirement in requirements)
                {
                    // GetType() equality excludes subclasses. If several values match,
                    // FirstOrDefault keeps the first and the removal pass drops the others. A
                    // repeated requirement finds the value added for its earlier twin, so nothing
                    // is created twice.
                    var existingDataValue = dataValues
                        .Where(dv => dv.Key.Value == requirement.Key && dv.GetType() == requirement.Type)
                        .FirstOrDefault();
                    
                    if (existingDataValue == null)
                    {
                        //create
                        existingDataValue = requirement.Create(requirement.Key);
                        // The new value is added before the removal pass, and because it also goes
                        // into validDataValues it survives that pass.
                        dataValues.Add(existingDataValue);
                        if (logAction != null)
                        {
                            logAction(dataValues, StringHelper.FillWith(
                                "DataValue was added: {0}",
                                existingDataValue.Key));
                        }

                        result = true;
                    }
                    validDataValues.Add(existingDataValue);
                }
            }

            // ToList takes a snapshot of the values to drop, because removing from dataValues
            // while enumerating the live Except query would change the collection being
            // enumerated.
            foreach (var toRemove in dataValues.Except(validDataValues).ToList())
            {
                if (logAction != null)
                {
                    logAction(dataValues, StringHelper.FillWith(
                        "DataValue was removed: {0}",
                        toRemove.Key));
                }

                // Each dropped value leaves the collection before it is disposed, so the
                // collection never holds a disposed value.
                dataValues.Remove(toRemove);
                toRemove.Dispose();

                result = true;
            }

            return result;
        }
    }

    /// <summary>
    /// Describes one data value a property needs: the key and exact type FixDataValues matches on,
    /// a factory that takes the key, and a function that gives the name. Type must be the runtime
    /// type Create returns, since FixDataValues compares with GetType(). Otherwise a created value
    /// is never found on a later call and is created again while the earlier one is removed.
    /// </summary>
    public class DataValueRequirement
    {
        internal DataValueRequirement(
            string key, 
            Type type, 
            Func<string, BaseDataValue> create, 
            Func<string> getName)
        {
            // Only create is checked; key, type and getName are stored even when null.
            ObjectHelper.CheckNotNull(create, "create");

            Key = key;
            Type = type;
            Create = create;
            GetName = getName;
        }

        /// <summary>
        /// The private setters fix every member once the constructor has run.
        /// </summary>
        public string Key { get; private set; }

        public Type Type { get; private set; }

        public Func<string, BaseDataValue> Create { get; private set; }

        public Func<string> GetName { get; private set; }
    }
}
