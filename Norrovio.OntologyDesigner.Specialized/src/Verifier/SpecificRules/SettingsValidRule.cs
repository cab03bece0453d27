/*
 * Checks that each setting stored on an object matches a setting kind allowed for it. The
 * constructor takes two functions: one pulls the stored settings from the object, and the other
 * lists the allowed setting infos. Verify pairs each stored setting with the first unused info
 * that matches it and reports any setting left without a partner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class SettingsValidRule<T> : BaseRule<T> where T : BaseObject
	{
		public SettingsValidRule(Func<T, Ontology.Settings> settingsExtractor, Func<T, IEnumerable<BaseSettingInfo>> settingInfoProvider)
		{
			// Only the settings extractor goes through CheckNotNull, and a null info provider
			// switches the rule off in Verify.
			ObjectHelper.CheckNotNull(settingsExtractor, "settingsExtractor");
			this.settingInfoProvider = settingInfoProvider;
			this.settingsExtractor = settingsExtractor;
		}

		public override List<Issue> Verify(T instance, VerificationContext context)
		{
			var result = new List<Issue>();

			if (settingInfoProvider == null)
			{
				// With no provider there is nothing to compare against, so no issues are returned.
				return result;
			}

			Ontology.Settings settings = settingsExtractor(instance);
			var settingInfos = settingInfoProvider(instance);
			List<BaseSettingInfo> settingInfoList;
			if (settingInfos != null)
			{
				settingInfoList = settingInfos.ToList();
			}
			else
			{
				// A provider that returns null is treated as allowing nothing, so every stored
				// setting gets reported.
				settingInfoList = new List<BaseSettingInfo>();
			}

			foreach (var setting in settings)
			{
				BaseSettingInfo matchingInfo = (from si in settingInfoList
												where si.Matches(setting)
												select si).FirstOrDefault();
				if (matchingInfo == null)
				{
					result.Add(new Issue(setting, "Invalid setting for this type of property (open the property to automatically fix this problem)", IssueLevels.Error));
				}
				else
				{
					// Removing the used info means each allowed kind accounts for one setting
					// only. With one info A and two settings that match A, the first takes A and
					// the second is reported.
					settingInfoList.Remove(matchingInfo);
				}
			}

			// Allowed infos that no stored setting used are not reported.
			return result;
		}

		private Func<T, Ontology.Settings> settingsExtractor;

		private Func<T, IEnumerable<BaseSettingInfo>> settingInfoProvider;
	}
}
