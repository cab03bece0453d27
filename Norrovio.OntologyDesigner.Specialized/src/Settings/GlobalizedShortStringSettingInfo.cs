/*
 * Setting description for globalized short-string settings with no data beyond the shared basic
 * fields. Create rejects a node with any other name.
 */
using System;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class GlobalizedShortStringSettingInfo : BaseSettingInfo
	{
		protected GlobalizedShortStringSettingInfo(BaseSettingInfo.BasicData data)
			: base(data)
		{
		}

		public static GlobalizedShortStringSettingInfo Create(XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");
			if (child.Name != "GlobalizedShortStringSettingInfo")
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			BaseSettingInfo.BasicData data = BaseSettingInfo.LoadBasicData(child);

			return new GlobalizedShortStringSettingInfo(data);
		}

		/// <summary>
		/// A match needs both the same key and a GlobalizedShortStringSetting instance; the same
		/// key alone is not enough.
		/// </summary>
		public override bool Matches(BaseSetting setting)
		{
			return setting.Key.Value == this.Key && setting is GlobalizedShortStringSetting;
		}
	}
}
