/*
 * Generic base for settings whose value is a collection of items, shown through a collection
 * proxy. While a local setting is assigned, a proxy over its collection is built once in
 * OnSettingChanged and cached. Without a local setting, Values builds a fresh proxy from an
 * inherited setting of the same type on every read, or returns null when there is none. Subclasses
 * supply ExtractData and MatchesSetting, and may replace the reflection-based proxy construction.
 */
using System;
using System.Reflection;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public abstract partial class CollectionSettingProxy<CollectionProxy, Collection, ItemProxy, Item, CollectionSetting>: BaseSettingProxy
        where CollectionProxy: BaseTypedItemCollectionProxy<Item, ItemProxy>
        where Collection: BaseSubItem
        where ItemProxy: BaseItemProxy<Item>
        where Item: BaseCollectionItem
        where CollectionSetting: BaseSetting
    {
        /// <summary>
        /// Cached proxy over the local setting's collection; it is rebuilt or cleared whenever
        /// Setting is assigned, and read only while Setting is non-null.
        /// </summary>
        private CollectionProxy collectionProxy;

        /// <summary>
        /// Returns the collection held by a setting; the default CreateCollectionProxy passes it to
        /// the proxy's constructor.
        /// </summary>
        protected abstract Collection ExtractData(CollectionSetting setting);

        /// <summary>
        /// Wraps the setting's collection in a new collection proxy built from the collection alone.
        /// </summary>
        protected virtual CollectionProxy CreateCollectionProxy(BaseSetting setting)
        {
            // Activator needs a public CollectionProxy constructor that accepts the extracted
            // collection; otherwise it throws MissingMethodException.
            return (CollectionProxy)Activator.CreateInstance(typeof(CollectionProxy), ExtractData((CollectionSetting)setting));
        }

        /// <summary>
        /// The collection of an inherited setting of the same type; null when nothing is inherited.
        /// </summary>
        private CollectionProxy GetDefaultValue()
        {
            BaseSetting inheritedSetting = null;
            if (access.GetInheritedSetting(this, ref inheritedSetting) && inheritedSetting is CollectionSetting)
                return CreateCollectionProxy(inheritedSetting);

            // CollectionProxy is a class type, so this is null.
            return default(CollectionProxy);
        }
        protected override void OnSettingChanged()
        {
            // Rejects any other setting type, so the later cast in CreateCollectionProxy does not
            // fail.
            if (Setting != null  &&  ! (Setting is CollectionSetting))
                throw new InvalidOperationException("Internal error: invalid setting type!");

            if (Setting != null)
                collectionProxy = CreateCollectionProxy(Setting);
            else
                collectionProxy = default(CollectionProxy);

            OnPropertyChanged("Values");
            base.OnSettingChanged();
        }

        public CollectionSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link) :
            base(access, key, isEditable, title, description, link)
        { }

        public override void NotifyDefaultValueChanged()
        {
            OnPropertyChanged("Values");
        }

        public override BaseSetting CreateSetting()
        {
            // The setting type is built through its public constructor with a single optional
            // parameter. Type.Missing together with OptionalParamBinding lets that parameter take
            // its declared default. Unlike the scalar proxies, no inherited value is copied into
            // the new setting.
            CollectionSetting result = (CollectionSetting)Activator.CreateInstance(typeof(CollectionSetting),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance | BindingFlags.OptionalParamBinding,
                null, new object[] { Type.Missing }, null);
            result.Key.Value = Key;

            return result;
        }

        public CollectionProxy Values
        {
            // Without a local setting, each read builds a new proxy from the inherited setting, so
            // repeated reads do not return the same instance.
            get { return Setting != null ? collectionProxy : GetDefaultValue(); }
        }
    }
}
