/*
 * Reports an error when a content class has two relational properties of the same kind tied to the
 * same relation, counting the properties it inherits from its base classes. It gathers properties
 * along the InheritGuid chain and keeps only the Child, Children, Parent and Parents kinds. It
 * then compares every pair by base class and by "Relation" setting. Properties whose relation is
 * unset are reported by RelationSettingRule instead.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Base.Verifier.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	class ClassPropertyRelationEndpointRule : BaseRule<ContentClass>
	{
		public override List<Issue> Verify(ContentClass instance, VerificationContext context)
		{
			var result = new List<Issue>();

			var allProps = new List<Property>();
			var visited = new HashSet<ContentClass>();
			// The visited set stops the walk when the base chain loops back to a class already
			// seen, so each class's properties are added once.
			for (ContentClass cur = instance; cur != null && visited.Add(cur); cur = cur.InheritGuid.Value) {
				allProps.AddRange(cur.Properties);
			}

			// Filter down to only relational types
			allProps = allProps.Where(p => p.PropertyClassGuid.Value != null && new PropertyBaseClassTypes[]
				{
					PropertyBaseClassTypes.Child,
					PropertyBaseClassTypes.Children,
					PropertyBaseClassTypes.Parent,
					PropertyBaseClassTypes.Parents
				}.Contains(p.PropertyClassGuid.Value.BaseClass.Value))
			.ToList();

			// Check that each relation isn't used multiple times on the same type
			for (int i = 0; i < allProps.Count; i++) {
				// The setting is looked up from the property's own settings together with the
				// definition held by the verification context.
				var setting = SettingsHelper.GetPropertySetting(allProps[i].Settings, (context as DefinitionVerificationContext).Definition, "Relation") as RelationReferenceSetting;

				// Skip settings that aren't set as they're handled elsewhere
				if (setting == null || setting.Value.Value == null) {
					continue;
				}

				// Because j starts after i, each pair is compared once, so three properties that
				// share a kind and a relation give three issues, one per pair.
				for (int j = i + 1; j < allProps.Count; j++) {
					var otherSetting = SettingsHelper.GetPropertySetting(allProps[j].Settings,
						(context as DefinitionVerificationContext).Definition,
						"Relation") as RelationReferenceSetting;

					// Both the base class and the relation must match, so a Child property and a
					// Children property pointing at the same relation produce no issue.
					if (otherSetting != null && otherSetting.Value.Value != null &&
						allProps[i].PropertyClassGuid.Value.BaseClass.Value == allProps[j].PropertyClassGuid.Value.BaseClass.Value &&
						setting.Value.Value == otherSetting.Value.Value) {
						result.Add(new Issue(instance,
							StringHelper.FillWith("Class {0} contains two properties: {1} and {2}, which are of the same type and point to the same relation {3}!",
							instance.ClassName.Value, allProps[i].CodeName.Value, allProps[j].CodeName.Value, setting.Value.Value.ClassName.Value),
							IssueLevels.Error));
					}
				}
			}

			return result;
		}
	}
}
