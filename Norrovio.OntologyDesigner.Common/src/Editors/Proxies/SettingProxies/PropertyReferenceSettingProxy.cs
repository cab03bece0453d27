/*
 * Links a single property-reference setting to an editor by presenting its stored property
 * identifier as one of the supplied PropertyInfo entries. While a setting is attached, Value reads
 * and writes through it. With no setting attached, Value falls back to the setting inherited
 * through the access object and cannot be set. CreateSetting makes an empty setting for this key,
 * and Value change notifications are raised when the setting or the default changes.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	using System.Collections.Generic;
	using System.Linq;
	using Norrovio.OntologyDesigner.Common.Data;
	using Norrovio.OntologyDesigner.Specialized.Ontology;
	using Norrovio.Utils.Helpers;

	public class PropertyReferenceSettingProxy : BaseSettingProxy
	{
		private readonly IEnumerable<PropertyInfo> availableProperties;

		public PropertyReferenceSettingProxy(
			ISettingsProxyAccess access,
			string key,
			bool isEditable,
			string title,
			string description,
			string link,
			IEnumerable<PropertyInfo> availableProperties)
			: base(access, key, isEditable, title, description, link)
		{
			ObjectHelper.CheckNotNull(availableProperties, "availableClasses");

			this.availableProperties = availableProperties;
		}

		/// <summary>
		/// Asks the access object for an inherited setting and accepts it only if it is a
		/// PropertyReferenceSetting. Its stored property is mapped to the first matching available
		/// entry; the result is null when nothing is inherited or nothing matches.
		/// </summary>
		private PropertyInfo GetDefaultValue()
		{
			BaseSetting result = null;
			if (this.access.GetInheritedSetting(this, ref result))
			{
				if (result is PropertyReferenceSetting)
				{
					return
						this.availableProperties.Where(
							p => p.Property == (result as PropertyReferenceSetting).Value.Value).FirstOrDefault();
				}
			}

			return null;
		}

		public override void NotifyDefaultValueChanged()
		{
			// The default is recomputed on each read of Value, so announcing a change of Value is
			// enough for bindings to pick up the new default.
			this.OnPropertyChanged("Value");
		}

		public override BaseSetting CreateSetting()
		{
			var result = new PropertyReferenceSetting(false);
			result.Key.Value = this.Key;
			// The new setting starts empty instead of copying the inherited default, so Value
			// reads null until a property is chosen.
			result.Value.Value = null;

			return result;
		}

		public override bool MatchesSetting(BaseSetting setting)
		{
			// Both the key and the setting type must match; a setting of an unrelated type under
			// the same key is not claimed.
			return (setting.Key.Value == this.Key) &&
				(setting is PropertyReferenceSetting);
		}

		public PropertyInfo Value
		{
			get
			{
				// If the stored property is not in the available list, this returns null even
				// though the setting holds a value.
				if (this.Setting != null)
				{
					return
						this.availableProperties.Where(
							c => c.Property == (this.Setting as PropertyReferenceSetting).Value.Value).FirstOrDefault();
				}
				else
				{
					return this.GetDefaultValue();
				}
			}

			set
			{
				// A null choice clears the stored property. A setting must be attached first,
				// because the inherited default is never written to.
				if (this.Setting != null)
				{
					(this.Setting as PropertyReferenceSetting).Value.Value = value != null ? value.Property : null;
				}
				else
				{
					throw new System.InvalidOperationException("Attempt to set value when setting is not set!");
				}
			}
		}

		protected override void OnSettingChanged()
		{
			// Only a PropertyReferenceSetting or null may be attached, and the casts in Value rely
			// on this.
			if ((this.Setting != null) && !(this.Setting is PropertyReferenceSetting))
			{
				throw new System.InvalidOperationException("Internal error: invalid setting type!");
			}

			// Value depends on the attached setting, so its change is announced before the base
			// handling runs.
			this.OnPropertyChanged("Value");

			base.OnSettingChanged();
		}

		protected override void OnEditedChanged(bool value)
		{
			base.OnEditedChanged(value);
		}

		public IEnumerable<PropertyInfo> AvailableProperties
		{
			get
			{
				return this.availableProperties;
			}
		}
	}
}
