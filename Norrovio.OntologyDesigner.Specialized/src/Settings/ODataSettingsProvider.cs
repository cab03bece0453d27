/*
 * Settings provider over a SimpleDescription. GetInfos returns that description's own info list,
 * with no condition lookup.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class ODataSettingsProvider : BaseSettingsProvider
	{
		public ODataSettingsProvider(SimpleDescription description)
			: base(description)
		{
		}

		public IEnumerable<BaseSettingInfo> GetInfos()
		{
			return (this.description as SimpleDescription).Infos;
		}
	}
}
