/*
 * Flags relational properties whose "Relation" setting is missing or has no value. Only the Child,
 * Parent, Children and Parents base classes are checked, and all others return an empty list.
 * ClassPropertyRelationEndpointRule skips exactly these unset cases.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	class RelationSettingRule : BaseRule<Property>
	{
		public override List<Issue> Verify(Property instance, VerificationContext context)
		{
			var result = new List<Issue>();

			if (new List<PropertyBaseClassTypes>()
				{
					PropertyBaseClassTypes.Child,
					PropertyBaseClassTypes.Parent,
					PropertyBaseClassTypes.Children,
					PropertyBaseClassTypes.Parents
				}.Contains(instance.PropertyClassGuid.Value.BaseClass.Value)) {

				// The lookup uses the property's settings together with the definition from the
				// verification context.
				var settingObj = SettingsHelper.GetPropertySetting(instance.Settings, (context as DefinitionVerificationContext).Definition, "Relation");
				// A setting that is absent and a setting that exists but has a null value both
				// count as unset.
				if (settingObj == null || (settingObj as RelationReferenceSetting).Value.Value == null) {
					result.Add(new Issue(instance, "Relation setting of a property is not set!", IssueLevels.Error));
				}
			}

			return result;
		}
	}
}
