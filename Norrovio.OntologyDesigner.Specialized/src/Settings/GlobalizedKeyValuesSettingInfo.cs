/*
 * Setting description for globalized key-value settings that carries only the shared basic data.
 * Create checks the node name and then defers to LoadBasicData.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class GlobalizedKeyValuesSettingInfo : BaseSettingInfo
	{
		protected GlobalizedKeyValuesSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static GlobalizedKeyValuesSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "GlobalizedKeyValuesSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new GlobalizedKeyValuesSettingInfo(data);
		}

		/// <summary>
		/// The key and the concrete type must both agree; a setting with this key but of another
		/// type does not match.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is GlobalizedKeyValuesSetting;
		}
	}
}
