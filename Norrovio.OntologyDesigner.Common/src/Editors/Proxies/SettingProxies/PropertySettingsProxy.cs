/*
 * Settings access for property editing that passes the available classes, relations, properties,
 * enumerations and repository unchanged to the base SettingsProxy and changes only the inheritance
 * lookup.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	using System.Collections.Generic;
	using Norrovio.OntologyDesigner.Common.Data;
	using Norrovio.OntologyDesigner.Specialized.Ontology;
	using Norrovio.OntologyDesigner.Specialized.Settings;

	public class PropertySettingsProxy : SettingsProxy
	{
		public PropertySettingsProxy(
			IEnumerable<ContentClassInfo> availableClasses,
			IEnumerable<RelationInfo> relations,
			IEnumerable<PropertyInfo> properties,
			IEnumerable<EnumerationInfo> enumerations,
			SettingsRepository settingsRepository)
			: base(availableClasses, relations, properties, enumerations, settingsRepository)
		{
		}

		/// <summary>
		/// Always returns false and leaves value untouched, so no inherited setting is reported at
		/// this level.
		/// </summary>
		protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
		{
			return false;
		}
	}
}
