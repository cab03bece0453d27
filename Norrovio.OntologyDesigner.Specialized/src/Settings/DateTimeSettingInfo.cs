/*
 * Metadata for a date-time setting. Next to the shared attributes it holds a required default,
 * parsed from the DefaultValue attribute.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class DateTimeSettingInfo : BaseSettingInfo
	{
		#region Fields

		private DateTime defaultValue;

		#endregion


		#region Constructors

		protected DateTimeSettingInfo(BaseSettingInfo.BasicData basicData, DateTime defaultValue) : base(basicData)
		{
			this.defaultValue = defaultValue;
		}

		public static DateTimeSettingInfo Create(System.Xml.XmlNode child)
		{
			ObjectHelper.CheckNotNull(child, "child");

			// The name is checked again so that a direct call with the wrong element fails the
			// same way as a call through BaseSettingInfo.Create.
			if (child.Name != "DateTimeSettingInfo")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			var basicData = LoadBasicData(child);
			var defaultValueAttribute = child.Attributes["DefaultValue"];

			// DefaultValue has no fallback, unlike IsEditable, so an element without it is
			// rejected.
			if (defaultValueAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			// The text is parsed with the invariant culture, so it reads the same on every
			// machine, and unreadable text throws.
			DateTime defaultValue = DateTime.Parse(defaultValueAttribute.InnerText, System.Globalization.CultureInfo.InvariantCulture);

			return new DateTimeSettingInfo(basicData, defaultValue);
		}

		#endregion

		public override bool Matches(BaseSetting setting)
		{
			// Requires an equal key and a DateTimeSetting. The default value plays no part in
			// matching.
			return setting.Key.Value == Key && setting is DateTimeSetting;
		}


		#region Properties

		public DateTime DefaultValue
		{
			get
			{
				return defaultValue;
			}
		}

		#endregion
	}
}
