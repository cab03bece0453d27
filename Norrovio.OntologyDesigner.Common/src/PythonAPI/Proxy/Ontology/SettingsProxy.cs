/*
 * Gives scripts keyed access to the settings of one definition element. Create looks at the kind
 * of the settings' parent: a content class, a property, a property group or OData. From that kind
 * it picks the setting infos that apply and a SettingsHelper lookup function, and stores both on
 * the proxy. GetItem first asks that lookup for a stored setting and wraps it. If there is none,
 * it falls back to the info with the same key, so a key with no stored value still yields a proxy.
 * A key matching neither gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class SettingsProxy : BaseProxy<Settings>, ISettingsProxy
	{
		/// <summary>
		/// The setting infos that apply to the parent's kind; GetItem searches them by key only
		/// when no stored setting is found.
		/// </summary>
		private IEnumerable<BaseSettingInfo> settingInfos;
		/// <summary>
		/// The lookup chosen in Create for the parent's kind; it is called with the wrapped
		/// settings, the context's Definition and a key.
		/// </summary>
		private Func<Settings, Definition, string, BaseSetting> getSettingFunc;

		private SettingsProxy(Settings settings, IEnumerable<BaseSettingInfo> settingInfos, Func<Settings, Definition, string, BaseSetting> getSettingFunc, ProxyContext context)
			: base(settings, context)
		{
			this.settingInfos = settingInfos;
			this.getSettingFunc = getSettingFunc;
		}

		public static SettingsProxy Create(Settings settings, ProxyContext context)
		{
			// Settings without a parent cannot be classed by kind, so they are rejected before any
			// lookup is chosen.
			if (settings.Parent == null)
				throw new ArgumentException("Settings are not a part of some definition!");

			IEnumerable<BaseSettingInfo> settingInfos;
			Func<Settings, Definition, string, BaseSetting> getSettingFunc;

			var containerObj = settings.Parent;

			// In the checks below, the first matching type wins, and each branch sets both the
			// infos and the lookup function.
			if (containerObj is ContentClass)
			{
				settingInfos = context.SettingsRepository.ContentClassSettingsProvider.GetInfos((containerObj as ContentClass).ClassType.Value);
				getSettingFunc = SettingsHelper.GetContentClassSetting;
			}
			else if (containerObj is Property)
			{
				// Property infos are selected by the GUID of the property's class, which is read
				// through its wrapped Value and Guid layers.
				var classGuid = (containerObj as Property).PropertyClassGuid.Value.Guid.Value;
				settingInfos = context.SettingsRepository.PropertySettingsProvider.GetInfos(classGuid);
				getSettingFunc = SettingsHelper.GetPropertySetting;
			}
			else if (containerObj is PropertyGroup)
			{
				settingInfos = context.SettingsRepository.PropertyGroupSettingsProvider.GetInfos((containerObj as PropertyGroup).Type.Value);
				getSettingFunc = SettingsHelper.GetPropertyGroupSetting;
			}
			else if (containerObj is OData)
			{
				// OData infos are fetched without any argument, unlike the other parent kinds.
				settingInfos = context.SettingsRepository.ODataSettingsProvider.GetInfos();
				getSettingFunc = SettingsHelper.GetODataSetting;
			}
			else
			{
				// Any other kind of parent fails here, so no proxy is ever built without infos and
				// a lookup.
				throw new ArgumentException("Unsupported setting's parent type!");
			}

			return new SettingsProxy(settings, settingInfos, getSettingFunc, context);
		}

		public ISettingProxy GetItem(string key)
		{
			// A stored setting takes precedence over its info.
			var settingObj = getSettingFunc(proxiedObject, context.Definition, key);
			if (settingObj != null)
				return SettingProxy.Create(settingObj, context);

			// Fallback to the first info whose key is equal. For example, a key with no stored
			// entry but with a matching info returns an info-based proxy; if several infos share
			// the key, only the first one is used.
			var settingInfo = settingInfos.Where(bsi => bsi.Key == key).FirstOrDefault();
			if (settingInfo != null)
				return SettingProxy.Create(settingInfo, context);

			// Reached only when neither a stored setting nor an info matches the key.
			return null;
		}
	}
}
