/*
 * Looks up setting infos for a property class, identified by Guid, within a Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class PropertySettingsProvider : BaseSettingsProvider
	{
		public PropertySettingsProvider(Description description)
			: base(description)
		{
		}

		public IEnumerable<BaseSettingInfo> GetInfos(Guid guid)
		{
			ObjectHelper.CheckNotNull(guid, "guid");
			// Only conditions on PropertyClass.Value get their Value parsed, and text that is not
			// a valid Guid throws FormatException. The method returns null when nothing matches.
			Condition pCond = (this.description as Description).Where(cond => cond.Property == "PropertyClass.Value" && new Guid(cond.Value).Equals(guid)).FirstOrDefault();
			if (pCond != null)
				return pCond.Infos;
			else
				return null;
		}
	}
}
