/*
 * Looks up setting infos for a property group type within a Description.
 */
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class PropertyGroupSettingsProvider : BaseSettingsProvider
	{
		public PropertyGroupSettingsProvider(Description description)
			: base(description)
		{
		}

		public IEnumerable<BaseSettingInfo> GetInfos(PropertyGroupTypes propertyGroupType)
		{
			// Takes the first condition whose Property is PropertyGroupType.Value and whose Value
			// equals the enum member's name, compared case-sensitively. With no match, the method
			// returns null rather than an empty sequence.
			Condition pgCond = (this.description as Description).Where(cond => cond.Property == "PropertyGroupType.Value" && cond.Value == propertyGroupType.ToString()).FirstOrDefault();
			if (pgCond != null)
				return pgCond.Infos;
			else
				return null;
		}
	}
}
