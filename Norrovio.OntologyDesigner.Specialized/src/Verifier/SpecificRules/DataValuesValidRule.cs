/*
 * Checks a property's data values against the requirements returned for its property class. Each
 * data value must use up a distinct requirement with the same key and exact runtime type. A value
 * with no unused match is reported on the value itself, and any requirement left over produces one
 * issue on the property.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.DataValues;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class DataValuesValidRule : BaseRule<Property>
    {
        public override List<Issue> Verify(Property instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            if (instance.PropertyClassGuid.Value == null)
            {
                issues.Add(new Issue(instance, "Property does not have its property class set!", IssueLevels.Error));
            }
            else
            {
                List<DataValueRequirement> requirements = DataValueRepository.GetRequirements(instance.PropertyClassGuid.Value, "");

                foreach (BaseDataValue dataValue in instance.DataValues)
                {
                    // Type equality is exact, so a value whose type derives from the required type
                    // does not match.
                    DataValueRequirement matchingRequirement = requirements.Where(req => dataValue.Key.Value == req.Key && dataValue.GetType() == req.Type).FirstOrDefault();

                    if (matchingRequirement == null)
                    {
                        issues.Add(new Issue(dataValue, "Invalid DataValue for this type of property (open the property to automatically fix this problem)", IssueLevels.Error));
                    }
                    else
                    {
                        // Removing the match makes duplicates fail. For example, with requirements
                        // A and B and values A, A, the second A finds nothing and B remains,
                        // giving two issues.
                        requirements.Remove(matchingRequirement);
                    }
                }

                if (requirements.Count > 0)
                {
                    issues.Add(new Issue(instance, "Property lacks required datavalues (open the property to automatically fix this problem)", IssueLevels.Error));
                }
            }

            return issues;
        }
    }
}
