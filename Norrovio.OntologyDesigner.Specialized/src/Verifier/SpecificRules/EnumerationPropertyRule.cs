/*
 * Requires properties whose property class GUID equals either of two fixed values to carry an
 * Enumeration setting that references an enumeration. The setting is resolved through
 * SettingsHelper with the definition taken from the context.
 */
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class EnumerationPropertyRule : BaseRule<Property>
    {
        public override System.Collections.Generic.List<Issue> Verify(Property instance, VerificationContext context)
        {
            System.Collections.Generic.List<Issue> list = new System.Collections.Generic.List<Issue>();
            if (instance.PropertyClassGuid.Value.Guid.Value == new System.Guid("7a2867fe-f2db-4c9f-8956-8c05ad47d8c3") || instance.PropertyClassGuid.Value.Guid.Value == new System.Guid("7d08c6fb-28f7-4d30-b407-439e018d2402"))
            {
                // The as-cast gives null when the resolved setting is of another type, and that
                // case is reported the same as a missing setting or an empty reference.
                EnumerationReferenceSetting enumerationReferenceSetting = SettingsHelper.GetPropertySetting(instance.Settings, (context as DefinitionVerificationContext).Definition, "Enumeration") as EnumerationReferenceSetting;
                if (enumerationReferenceSetting == null || enumerationReferenceSetting.Value.Value == null)
                {
                    list.Add(new Issue(instance, "Property of type Enumeration or Enumerations must specify Enumeration setting!", IssueLevels.Error));
                }
            }
            return list;
        }
    }
}
