/*
 * Keeps an ordered list of editor proxies, one for each available setting description, each bound
 * to its matching entry in a Settings collection. Assigning either AvailableSettings or Settings
 * rebuilds the whole list. Unless the definition is read-only, the repository first gets to change
 * the settings; then a proxy of the matching kind is built for each description, existing settings
 * are attached to the proxy that accepts them, and listeners get a Reset. Proxies call back
 * through ISettingsProxyAccess to add or remove their setting and to ask the subclass for an
 * inherited value. Reference proxies draw on the class, relation, property and enumeration lists
 * copied in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
	public abstract class SettingsProxy : IEnumerable<BaseSettingProxy>, INotifyCollectionChanged, ISettingsProxyAccess
	{
		/// <summary>
		/// Cleared and refilled in place on every rebuild, so a caller still enumerating it when a
		/// rebuild happens gets an exception from the List&lt;T&gt; enumerator.
		/// </summary>
		private List<BaseSettingProxy> settingProxies = new List<BaseSettingProxy> ();
		/// <summary>
		/// Null until assigned; while this or settings is null the proxy list stays empty.
		/// </summary>
		private IEnumerable<BaseSettingInfo> availableSettings;
		private Settings settings;
		/// <summary>
		/// These four lists are copies taken in the constructor, so later changes to the caller's
		/// collections are not seen by new proxies.
		/// </summary>
		private IEnumerable<ContentClassInfo> availableClasses;
		private IEnumerable<RelationInfo> availableRelations;
		private IEnumerable<PropertyInfo> availableProperties;
		private IEnumerable<EnumerationInfo> availableEnumerations;
		private SettingsRepository settingsRepository;

		private void AvailableSettingsChanged ()
		{
			RebuildSettingProxies ();
		}

		/// <summary>
		/// Subclasses provide the inherited value for a proxy;
		/// ISettingsProxyAccess.GetInheritedSetting passes the result and the ref value through
		/// unchanged.
		/// </summary>
		protected abstract bool InternalGetInheritedSetting (BaseSettingProxy sender, ref BaseSetting value);

		/// <summary>
		/// Builds proxies in the order of availableSettings, attaches existing settings by
		/// MatchesSetting, and always ends with a Reset notification, including when the list is
		/// emptied.
		/// </summary>
		private void RebuildSettingProxies ()
		{
			if (availableSettings != null && settings != null) {
				// A read-only definition makes every proxy non-editable and skips FixSettings, so
				// its settings are not passed to the repository.
				bool isReadOnly = (settings.Metadata as DefinitionMetadata).IsReadOnly;
				// FixSettings runs before the matching loop below, so any change it makes to
				// settings is what the proxies get attached to.
				if (!isReadOnly)
					this.settingsRepository.FixSettings (settings, availableSettings);
				settingProxies.Clear ();
				foreach (var availableSetting in availableSettings) {
					BaseSettingProxy settingProxy;
					// Each branch tests one concrete info type, and the first test that matches
					// wins. Editability is IsEditable && !isReadOnly; for example, IsEditable true
					// on a read-only definition gives a non-editable proxy. An info type with no
					// branch throws partway through the loop, leaving the list partly filled and
					// raising no Reset.
					if (availableSetting is IntSettingInfo) {
						IntSettingInfo castInfo = availableSetting as IntSettingInfo;
						settingProxy = new IntSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is BooleanSettingInfo) {
						BooleanSettingInfo castInfo = availableSetting as BooleanSettingInfo;
						settingProxy = new BooleanSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is StringSettingInfo) {
						StringSettingInfo castInfo = availableSetting as StringSettingInfo;
						settingProxy = new StringSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is LongStringSettingInfo) {
						LongStringSettingInfo castInfo = availableSetting as LongStringSettingInfo;
						settingProxy = new LongStringSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is DimensionSettingInfo) {
						DimensionSettingInfo castInfo = availableSetting as DimensionSettingInfo;
						settingProxy = new DimensionSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is EnumerationSettingInfo) {
						EnumerationSettingInfo castInfo = availableSetting as EnumerationSettingInfo;
						// Only the enumeration proxy also gets the list of allowed values from its
						// description.
						settingProxy = new EnumerationSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue, castInfo.AvailableValues);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is GlobalizedShortStringSettingInfo) {
						GlobalizedShortStringSettingInfo castInfo = availableSetting as GlobalizedShortStringSettingInfo;
						// The globalized proxies, like the reference proxies, are given no default
						// value.
						settingProxy = new GlobalizedShortStringSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is ContentClassReferenceSettingInfo) {
						ContentClassReferenceSettingInfo castInfo = availableSetting as ContentClassReferenceSettingInfo;
						// Document references list only ContentClass classes, plus entries whose
						// ContentClass is null.
						List<ContentClassInfo> validClasses = availableClasses.Where (c => c.ContentClass == null || c.ContentClass.ClassType.Value == ContentClassTypes.ContentClass).ToList ();
						settingProxy = new ContentClassReferenceSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, validClasses);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is InnerContentClassReferenceSettingInfo) {
						InnerContentClassReferenceSettingInfo castInfo = availableSetting as InnerContentClassReferenceSettingInfo;
						// Inner references list only InnerContentClass classes, plus entries whose
						// ContentClass is null.
						List<ContentClassInfo> validClasses = availableClasses.Where (c => c.ContentClass == null || c.ContentClass.ClassType.Value == ContentClassTypes.InnerContentClass).ToList ();
						settingProxy = new InnerContentClassReferenceSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, validClasses);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is RelationReferenceSettingInfo) {
						RelationReferenceSettingInfo castInfo = availableSetting as RelationReferenceSettingInfo;
						// The local shadows the field; ToList gives this proxy its own list copy.
						List<RelationInfo> availableRelations = this.availableRelations.ToList ();
						settingProxy = new RelationReferenceSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, availableRelations);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is EnumerationReferenceSettingInfo) {
						EnumerationReferenceSettingInfo castInfo = availableSetting as EnumerationReferenceSettingInfo;
						List<EnumerationInfo> enumerationClasses = availableEnumerations.ToList ();
						settingProxy = new EnumerationReferenceSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, enumerationClasses);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is ContentClassReferencesSettingInfo) {
						ContentClassReferencesSettingInfo castInfo = availableSetting as ContentClassReferencesSettingInfo;
						// Same class filter as the single ContentClass reference above, so one
						// reference and a reference list offer the same classes.
						List<ContentClassInfo> validClasses = availableClasses.Where (c => c.ContentClass == null || c.ContentClass.ClassType.Value == ContentClassTypes.ContentClass).ToList ();
						settingProxy = new ContentClassReferencesSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, validClasses);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is InnerContentClassReferencesSettingInfo) {
						InnerContentClassReferencesSettingInfo castInfo = availableSetting as InnerContentClassReferencesSettingInfo;
						List<ContentClassInfo> validClasses = availableClasses.Where (c => c.ContentClass == null || c.ContentClass.ClassType.Value == ContentClassTypes.InnerContentClass).ToList ();
						settingProxy = new InnerContentClassReferencesSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, validClasses);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is RelationReferencesSettingInfo) {
						RelationReferencesSettingInfo castInfo = availableSetting as RelationReferencesSettingInfo;
						settingProxy = new RelationReferencesSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, this.availableRelations);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is PropertyReferenceSettingInfo) {
						PropertyReferenceSettingInfo castInfo = availableSetting as PropertyReferenceSettingInfo;
						List<PropertyInfo> availableProperties = this.availableProperties.ToList ();
						settingProxy = new PropertyReferenceSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, availableProperties);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is PropertyReferencesSettingInfo) {
						PropertyReferencesSettingInfo castInfo = availableSetting as PropertyReferencesSettingInfo;
						List<PropertyInfo> availableProperties = this.availableProperties.ToList ();
						settingProxy = new PropertyReferencesSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link, availableProperties);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is GlobalizedKeyValuesSettingInfo) {
						GlobalizedKeyValuesSettingInfo castInfo = availableSetting as GlobalizedKeyValuesSettingInfo;
						settingProxy = new GlobalizedKeyValuesSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
																castInfo.Link);
						settingProxies.Add (settingProxy);
					}
					else if (availableSetting is DateTimeSettingInfo) {
						DateTimeSettingInfo castInfo = availableSetting as DateTimeSettingInfo;
						settingProxy = new DateTimeSettingProxy (this, castInfo.Key, castInfo.IsEditable && !isReadOnly, castInfo.Title, castInfo.Description,
														castInfo.Link, castInfo.DefaultValue);
						settingProxies.Add (settingProxy);
					}
					else
						throw new InvalidOperationException ("Unsupported setting info type!");
				}

				// A setting that no proxy matches is left unattached, and a proxy with no matching
				// setting keeps Setting null. If two settings match the same proxy (keys A, B, A
				// with a proxy for A), the third setting finds A already bound and the rebuild
				// throws.
				foreach (var setting in settings) {
					BaseSettingProxy settingProxy = settingProxies.Where (p => p.MatchesSetting (setting)).FirstOrDefault ();
					if (settingProxy != null) {
						if (settingProxy.Setting != null)
							throw new InvalidOperationException ("Internal error: the definition contains two settings with the same key!");
						settingProxy.Setting = setting;
					}
				}
			}
			else {
				// Either input being null gives an empty list; the Reset below still fires so
				// bound views clear.
				settingProxies.Clear ();
			}
			// Reset is used because the proxy instances are replaced wholesale, not added or
			// removed one at a time.
			OnCollectionChanged (new NotifyCollectionChangedEventArgs (NotifyCollectionChangedAction.Reset));
		}

		public IEnumerable<BaseSettingInfo> AvailableSettings {
			get {
				return this.availableSettings;
			}
			// Each assignment rebuilds at once, even with the same value. Setting this before
			// Settings yields an empty list until the second assignment.
			set {
				availableSettings = value;
				AvailableSettingsChanged ();
			}
		}

		public Settings Settings {
			get {
				return settings;
			}
			// Rebuilds in the same way as AvailableSettings, so assigning a new Settings
			// collection discards every existing proxy and its state.
			set {
				settings = value;
				SettingsChanged ();
			}
		}

		private void SettingsChanged ()
		{
			RebuildSettingProxies ();
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Both input properties start null, so the proxy list is empty until AvailableSettings and
		/// Settings have both been assigned.
		/// </summary>
		public SettingsProxy (IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations, IEnumerable<PropertyInfo> properties,
												IEnumerable<EnumerationInfo> enumerations, SettingsRepository settingsRepository)
		{
			ObjectHelper.CheckNotNull (availableClasses, "availableClasses");
			this.availableClasses = availableClasses.ToList ();
			ObjectHelper.CheckNotNull (relations, "relations");
			this.availableRelations = relations.ToList ();
			ObjectHelper.CheckNotNull (properties, "properties");
			this.availableProperties = properties.ToList ();
			ObjectHelper.CheckNotNull (enumerations, "enumerations");
			this.availableEnumerations = enumerations.ToList ();
			ObjectHelper.CheckNotNull (settingsRepository, "settingsRepository");
			this.settingsRepository = settingsRepository;
		}

		/// <summary>
		/// Called by a proxy when its edited state is toggled. True creates a setting, adds it to
		/// settings and attaches it to the proxy; false removes the attached setting, disposes it
		/// and detaches it. It requires Settings to be assigned and the definition not to be
		/// read-only.
		/// </summary>
		void ISettingsProxyAccess.NotifyEditedChanged (BaseSettingProxy sender, bool newValue)
		{
			DefinitionMetadata metadata = settings.Metadata as DefinitionMetadata;
			if (metadata.IsReadOnly)
				throw new InvalidOperationException ("Internal error: settings should be unchangable if definition is native or template!");

			BaseSettingProxy settingProxy = sender;
			if (newValue) {
				BaseSetting newSetting = settingProxy.CreateSetting ();
				// A second setting with this key would later break the one-setting-per-proxy rule
				// enforced during rebuild, so it is refused here.
				if (settings.Any (s => s.Key == newSetting.Key))
					throw new InvalidOperationException ("Internal error: requested setting is not in the setting list!");
				settings.Add (newSetting);
				settingProxy.Setting = newSetting;
			}
			else {
				// Guards against removing a setting the collection does not hold, for example when
				// the proxy was never attached.
				if (!settings.Contains (settingProxy.Setting))
					throw new InvalidOperationException ("Internal error: the setting is not on the settings list!");
				settings.Remove (settingProxy.Setting);
				// Disposed only after removal from the collection; the proxy's Setting is then
				// cleared so it no longer refers to the disposed object.
				settingProxy.Setting.Dispose ();
				settingProxy.Setting = null;
			}
		}

		/// <summary>
		/// Explicit interface member, so proxies reach the subclass's inherited-value lookup only
		/// through ISettingsProxyAccess.
		/// </summary>
		bool ISettingsProxyAccess.GetInheritedSetting (BaseSettingProxy sender, ref BaseSetting value)
		{
			return InternalGetInheritedSetting (sender, ref value);
		}

		/// <summary>
		/// Enumerates the live list, so the result reflects the most recent rebuild.
		/// </summary>
		public IEnumerator<BaseSettingProxy> GetEnumerator ()
		{
			return settingProxies.GetEnumerator ();
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return settingProxies.GetEnumerator ();
		}

		/// <summary>
		/// With no subscribers nothing happens; subclasses may override to add their own handling.
		/// </summary>
		protected virtual void OnCollectionChanged (NotifyCollectionChangedEventArgs args)
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged (this, args);
		}

		/// <summary>
		/// Notifies every current proxy without rebuilding, so proxy instances and their attached
		/// settings are kept.
		/// </summary>
		public void NotifyDefaultsChanged ()
		{
			foreach (var settingProxy in settingProxies) {
				settingProxy.NotifyDefaultValueChanged ();
			}
		}
	}
}
