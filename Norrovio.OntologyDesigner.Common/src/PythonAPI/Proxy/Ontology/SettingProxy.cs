/*
 * Chooses the typed proxy that matches a setting or a setting definition and returns it as
 * ISettingProxy, so callers holding only the base type get the right wrapper. Each overload tests
 * the runtime type against a fixed list of eighteen kinds in turn and passes the cast object, with
 * the same context, to that kind's Create. Concrete settings map to proxies over stored values,
 * and definitions map to info proxies over defaults. Any type outside the list ends in an
 * InvalidOperationException.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;


namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {

    /// <summary>
    /// Holds no state and only dispatches, so results depend solely on the argument and the context
    /// passed in.
    /// </summary>
    public static class SettingProxy {

        /// <summary>
        /// The compile-time type of the argument picks the overload: a BaseSetting reference comes
        /// here, and a BaseSettingInfo reference goes to the overload below. Tests run top to
        /// bottom and the first match returns. If one listed type ever derived from another, the
        /// derived type would have to be tested first.
        /// </summary>
        public static ISettingProxy Create(BaseSetting setting, ProxyContext context) {
            // A null setting fails every is test, so it reaches the exception at the end instead
            // of producing a proxy. After a successful is test, the matching as cast cannot give
            // null.
            if (setting is BooleanSetting)
                return BooleanSettingProxy.Create(setting as BooleanSetting, context);
            if (setting is ContentClassReferenceSetting)
                return ContentClassReferenceSettingProxy.Create(setting as ContentClassReferenceSetting, context);
            if (setting is ContentClassReferencesSetting)
                return ContentClassReferencesSettingProxy.Create(setting as ContentClassReferencesSetting, context);
            if (setting is DateTimeSetting)
                return DateTimeSettingProxy.Create(setting as DateTimeSetting, context);
            if (setting is DimensionSetting)
                return DimensionSettingProxy.Create(setting as DimensionSetting, context);
            if (setting is EnumerationSetting)
                return EnumerationSettingProxy.Create(setting as EnumerationSetting, context);
            if (setting is GlobalizedKeyValuesSetting)
                return GlobalizedKeyValuesSettingProxy.Create(setting as GlobalizedKeyValuesSetting, context);
            if (setting is GlobalizedShortStringSetting)
                return GlobalizedShortStringSettingProxy.Create(setting as GlobalizedShortStringSetting, context);
            if (setting is InnerContentClassReferenceSetting)
                return InnerContentClassReferenceSettingProxy.Create(setting as InnerContentClassReferenceSetting, context);
            if (setting is InnerContentClassReferencesSetting)
                return InnerContentClassReferencesSettingProxy.Create(setting as InnerContentClassReferencesSetting, context);
            if (setting is IntSetting)
                return IntSettingProxy.Create(setting as IntSetting, context);
            if (setting is LongStringSetting)
                return LongStringSettingProxy.Create(setting as LongStringSetting, context);
            if (setting is PropertyReferenceSetting)
                return PropertyReferenceSettingProxy.Create(setting as PropertyReferenceSetting, context);
            if (setting is PropertyReferencesSetting)
                return PropertyReferencesSettingProxy.Create(setting as PropertyReferencesSetting, context);
            if (setting is RelationReferenceSetting)
                return RelationReferenceSettingProxy.Create(setting as RelationReferenceSetting, context);
            if (setting is RelationReferencesSetting)
                return RelationReferencesSettingProxy.Create(setting as RelationReferencesSetting, context);
            if (setting is StringSetting)
                return StringSettingProxy.Create(setting as StringSetting, context);
            // An EnumerationReferenceSetting that derives from none of the earlier types passes
            // all seventeen tests above unmatched and is wrapped here.
            if (setting is EnumerationReferenceSetting)
                return EnumerationReferenceSettingProxy.Create(setting as EnumerationReferenceSetting, context);
            
            // Reached for null and for any setting subtype without a branch above. Adding a new
            // setting kind needs a branch here and a matching branch in the definition overload.
            throw new System.InvalidOperationException("Unsupported setting type!");
        }

        /// <summary>
        /// Mirrors the overload above for setting definitions and keeps the same order, so each
        /// kind maps to its info proxy. The resulting proxies report defaults. For the reference
        /// kinds defined in these files, they report null or an empty collection, because a
        /// definition points at no real object.
        /// </summary>
        public static ISettingProxy Create(BaseSettingInfo info, ProxyContext context) {
            if (info is BooleanSettingInfo)
                return BooleanSettingInfoProxy.Create(info as BooleanSettingInfo, context);
            if (info is ContentClassReferenceSettingInfo)
                return ContentClassReferenceSettingInfoProxy.Create(info as ContentClassReferenceSettingInfo, context);
            if (info is ContentClassReferencesSettingInfo)
                return ContentClassReferencesSettingInfoProxy.Create(info as ContentClassReferencesSettingInfo, context);
            if (info is DateTimeSettingInfo)
                return DateTimeSettingInfoProxy.Create(info as DateTimeSettingInfo, context);
            if (info is DimensionSettingInfo)
                return DimensionSettingInfoProxy.Create(info as DimensionSettingInfo, context);
            if (info is EnumerationSettingInfo)
                return EnumerationSettingInfoProxy.Create(info as EnumerationSettingInfo, context);
            if (info is GlobalizedKeyValuesSettingInfo)
                return GlobalizedKeyValuesSettingInfoProxy.Create(info as GlobalizedKeyValuesSettingInfo, context);
            if (info is GlobalizedShortStringSettingInfo)
                return GlobalizedShortStringSettingInfoProxy.Create(info as GlobalizedShortStringSettingInfo, context);
            if (info is InnerContentClassReferenceSettingInfo)
                return InnerContentClassReferenceSettingInfoProxy.Create(info as InnerContentClassReferenceSettingInfo, context);
            if (info is InnerContentClassReferencesSettingInfo)
                return InnerContentClassReferencesSettingInfoProxy.Create(info as InnerContentClassReferencesSettingInfo, context);
            if (info is IntSettingInfo)
                return IntSettingInfoProxy.Create(info as IntSettingInfo, context);
            if (info is LongStringSettingInfo)
                return LongStringSettingInfoProxy.Create(info as LongStringSettingInfo, context);
            if (info is PropertyReferenceSettingInfo)
                return PropertyReferenceSettingInfoProxy.Create(info as PropertyReferenceSettingInfo, context);
            if (info is PropertyReferencesSettingInfo)
                return PropertyReferencesSettingInfoProxy.Create(info as PropertyReferencesSettingInfo, context);
            if (info is RelationReferenceSettingInfo)
                return RelationReferenceSettingInfoProxy.Create(info as RelationReferenceSettingInfo, context);
            if (info is RelationReferencesSettingInfo)
                return RelationReferencesSettingInfoProxy.Create(info as RelationReferencesSettingInfo, context);
            if (info is StringSettingInfo)
                return StringSettingInfoProxy.Create(info as StringSettingInfo, context);
            if (info is EnumerationReferenceSettingInfo)
                return EnumerationReferenceSettingInfoProxy.Create(info as EnumerationReferenceSettingInfo, context);

            // As with settings, both a null definition and an unlisted definition type end here.
            throw new System.InvalidOperationException("Unsupported settingInfo type!"); 
        }
    }
}
