/*
 * For properties whose class has the EnumerationsProperty base class, checks that the flags data
 * value has enough slots for the referenced enumeration's largest value, counting 32 values per
 * EnumFlagEntries entry. Only the first matching setting and the first EnumFlagsDataValue are
 * used. Nothing is reported when either of them, or the referenced enumeration, is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class EnumFlagsDataValueSlotsRule : BaseRule<Property>
    {
        public override List<Issue> Verify(Property instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();

            // Only properties whose property class has the EnumerationsProperty base class carry
            // flag slots; a property without a property class is reported by PropertyClassNotNullRule.
            if (instance.PropertyClassGuid.Value != null && instance.PropertyClassGuid.Value.BaseClass.Value == PropertyBaseClassTypes.EnumerationsProperty)
            {
                // Reads only the property's own Settings list, keyed exactly "Enumeration",
                // without going through SettingsHelper.
                EnumerationReferenceSetting enumRef = instance.Settings.Where(s => s.Key.Value == "Enumeration" && s is EnumerationReferenceSetting).Cast<EnumerationReferenceSetting>().FirstOrDefault();
                EnumFlagsDataValue flagsDataValue = instance.DataValues.Where(d => d is EnumFlagsDataValue).Cast<EnumFlagsDataValue>().FirstOrDefault();

                if (enumRef != null && enumRef.Value.Value != null && flagsDataValue != null)
                {
                    // An enumeration that has no values needs no slots.
                    int maxEnumValue = enumRef.Value.Value.EnumerationValues.Select(ev => ev.Value.Value).DefaultIfEmpty().Max();

                    // With 2 entries the limit is 64: a largest value of 64 passes because the
                    // comparison is strict, while 65 is reported.
                    if (flagsDataValue.EnumFlagEntries.Count * 32 < maxEnumValue)
                    {
                        issues.Add(new Issue(instance, StringHelper.FillWith("Data value supports maximum enumeration entry value of {0}, but maximum value of enumeration {1} is {2}. Increase number of slots in data value.", flagsDataValue.EnumFlagEntries.Count * 32, enumRef.Value.Value.CodeName, maxEnumValue), IssueLevels.Error));
                    }
                }
            }

            return issues;
        }
    }
}
