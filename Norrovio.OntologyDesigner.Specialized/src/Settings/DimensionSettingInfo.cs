/*
 * Metadata for a size setting whose default is a System.Web Unit, such as a pixel or percentage
 * length, read from the required DefaultValue attribute.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System;
using System.Web.UI.WebControls;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class DimensionSettingInfo : BaseSettingInfo
	{
		#region Fields

		private Unit defaultValue;

		#endregion


		#region Constructors
		protected DimensionSettingInfo(BaseSettingInfo.BasicData data, Unit defaultValue) : base(data)
		{
			this.defaultValue = defaultValue;
		}

		public static DimensionSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			if (child.Name != "DimensionSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);
			var defaultValueAttribute = child.Attributes["DefaultValue"];

			if (defaultValueAttribute == null)
			{
				throw new InvalidOperationException("Internal error: invalid XML structure!");
			}

			// The invariant culture keeps the decimal point the same on every machine. For
			// example, "12.5px" becomes 12.5 pixels and "50%" becomes a percentage, while text
			// that Unit cannot read throws.
			var defaultValue = Unit.Parse(defaultValueAttribute.InnerText, System.Globalization.CultureInfo.InvariantCulture);

			return new DimensionSettingInfo(basicData, defaultValue);
		}

		#endregion


		#region Methods

		public override bool Matches(BaseSetting setting)
		{
			// The key must be equal and the setting must be a DimensionSetting. The default Unit
			// is not compared.
			return setting.Key.Value == Key && setting is DimensionSetting;
		}

		#endregion


		#region Properties

		public Unit DefaultValue
		{
			get
			{
				return defaultValue;
			}
		}

		#endregion
	}
}
