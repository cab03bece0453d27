/*
 * Links a single relation-reference setting to an editor by matching its stored relation against
 * the supplied RelationInfo entries. While a setting is attached, Value reads and writes through
 * it. Otherwise Value comes from the inherited setting found through the access object, and
 * setting it throws. CreateSetting yields an empty setting for this key, and both setting changes
 * and default changes raise a Value notification.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	using System.Collections.Generic;
	using System.Linq;
	using Norrovio.OntologyDesigner.Common.Data;
	using Norrovio.OntologyDesigner.Specialized.Ontology;
	using Norrovio.Utils.Helpers;

	public class RelationReferenceSettingProxy : BaseSettingProxy
	{
		private readonly IEnumerable<RelationInfo> availableRelations;

		public RelationReferenceSettingProxy(
			ISettingsProxyAccess access,
			string key,
			bool isEditable,
			string title,
			string description,
			string link,
			IEnumerable<RelationInfo> availableRelations)
			: base(access, key, isEditable, title, description, link)
		{
			ObjectHelper.CheckNotNull(availableRelations, "availableClasses");

			this.availableRelations = availableRelations;
		}

		/// <summary>
		/// An inherited setting counts only if it is a RelationReferenceSetting. Its stored
		/// relation is mapped to the first equal available relation, giving null when nothing is
		/// inherited or nothing matches.
		/// </summary>
		private RelationInfo GetDefaultValue()
		{
			BaseSetting result = null;
			if (this.access.GetInheritedSetting(this, ref result))
			{
				if (result is RelationReferenceSetting)
				{
					return
						this.availableRelations.Where(
							c => c.Relation == (result as RelationReferenceSetting).Value.Value).FirstOrDefault();
				}
			}

			return null;
		}

		public override void NotifyDefaultValueChanged()
		{
			// The default is not cached and is re-read through Value, so raising a change for
			// Value is enough for bindings to refresh.
			this.OnPropertyChanged("Value");
		}

		public override BaseSetting CreateSetting()
		{
			var result = new RelationReferenceSetting(false);
			result.Key.Value = this.Key;
			// The new setting starts empty rather than copying the inherited relation, so Value
			// reads null until the user picks one.
			result.Value.Value = null;

			return result;
		}

		public override bool MatchesSetting(BaseSetting setting)
		{
			// The key and the setting type must both match, so another setting type stored under
			// the same key is ignored.
			return (setting.Key.Value == this.Key) &&
				(setting is RelationReferenceSetting);
		}

		public RelationInfo Value
		{
			get
			{
				// A stored relation that is missing from the available list reads back as null.
				if (this.Setting != null)
				{
					return
						this.availableRelations.Where(
							c => c.Relation == (this.Setting as RelationReferenceSetting).Value.Value).FirstOrDefault();
				}
				else
				{
					return this.GetDefaultValue();
				}
			}

			set
			{
				// Assigning null clears the stored relation. Writing needs an attached setting,
				// since the inherited default is read-only here.
				if (this.Setting != null)
				{
					(this.Setting as RelationReferenceSetting).Value.Value = value != null ? value.Relation : null;
				}
				else
				{
					throw new System.InvalidOperationException("Attempt to set value when setting is not set!");
				}
			}
		}

		protected override void OnSettingChanged()
		{
			// Anything other than a RelationReferenceSetting or null is rejected, which keeps the
			// casts in Value valid.
			if ((this.Setting != null) && !(this.Setting is RelationReferenceSetting))
			{
				throw new System.InvalidOperationException("Internal error: invalid setting type!");
			}

			// The attached setting determines Value, so its change is announced before the base
			// handling.
			this.OnPropertyChanged("Value");

			base.OnSettingChanged();
		}

		protected override void OnEditedChanged(bool value)
		{
			base.OnEditedChanged(value);
		}

		public IEnumerable<RelationInfo> AvailableRelations
		{
			get
			{
				return this.availableRelations;
			}
		}
	}
}
