/*
 * Wraps typed ontology settings for editing, one proxy class per setting kind, each bound to a
 * single key through an ISettingsProxyAccess. Each scalar proxy reads its value from the attached
 * Setting when one exists. Otherwise it shows a default, taken first from an inherited setting
 * that access supplies and then from a constructor value. Setters write only into an attached
 * Setting and throw when none is attached; CreateSetting builds a new setting of the proxy's kind
 * for that key. The SettingsProxy subclasses at the end decide where inherited settings come from:
 * nowhere, or the settings of an edited property change.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    using Norrovio.OntologyDesigner.Common.Data;
    using Norrovio.OntologyDesigner.Specialized.Ontology;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI.WebControls;
    using Norrovio.OntologyDesigner.Common.Editors.Proxies;
    using Norrovio.Utils.Helpers;

    /// <summary>
    /// Edits a DimensionSetting, whose stored value is a System.Web Unit, as two separately
    /// bindable parts: a numeric DimensionValue and a DimensionUnitType.
    /// </summary>
    public class DimensionSettingProxy : BaseSettingProxy
    {
        /// <summary>
        /// Last-resort default, used only when no Setting is attached and no inherited
        /// DimensionSetting is found.
        /// </summary>
        private Unit defaultValue;

        /// <summary>
        /// Asks access for an inherited setting under this proxy's key; a match of another setting
        /// type is ignored and the constructor default is used instead.
        /// </summary>
        private Unit GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is DimensionSetting))
            {
                return (setting as DimensionSetting).Value.Value;
            }
            return this.defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        protected override void OnSettingChanged()
        {
            // This type check is what keeps the unchecked "as DimensionSetting" casts in the
            // properties below from yielding null and failing on dereference.
            if ((this.Setting != null) && !(this.Setting is DimensionSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            // Both bound parts come from the one Unit, so any change of the setting has to refresh
            // both.
            base.OnPropertyChanged("DimensionValue");
            base.OnPropertyChanged("DimensionUnitType");
            base.OnSettingChanged();
        }

        public DimensionSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, Unit defaultValue) : base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Only raises notifications; there is no cached default to reset, because GetDefaultValue
        /// runs again on every read while Setting is null.
        /// </summary>
        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("DimensionValue");
            base.OnPropertyChanged("DimensionUnitType");
        }

        public override BaseSetting CreateSetting()
        {
            // Value and unit come from the properties, so with no Setting attached the new setting
            // copies the current default. For example, an inherited 12 px becomes Unit(12, Pixel).
            DimensionSetting setting = new DimensionSetting(false);
            setting.Key.Value = base.Key;
            setting.Value.Value = new Unit(this.DimensionValue, this.DimensionUnitType);
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            // Keys are compared with ==, and the setting must also be a DimensionSetting; a null
            // setting throws on the Key access.
            return ((setting.Key.Value == base.Key) && (setting is DimensionSetting));
        }

        public double DimensionValue
        {
            get
            {
                // The stored Unit wins over any default, even when it was written with a different
                // unit type than the default.
                if (this.Setting != null)
                {
                    return (this.Setting as DimensionSetting).Value.Value.Value;
                }
                return this.GetDefaultValue().Value;
            }
            set
            {
                // A Unit's Value and Type cannot be assigned separately, so a new Unit is built
                // that keeps the other part. Setting 20 on a stored 12 Percentage gives Unit(20,
                // Percentage).
                if (this.Setting != null)
                {
                    (this.Setting as DimensionSetting).Value.Value = new Unit(value, (this.Setting as DimensionSetting).Value.Value.Type);
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }

        public UnitType DimensionUnitType
        {
            get
            {
                if (this.Setting != null)
                {
                    return (this.Setting as DimensionSetting).Value.Value.Type;
                }
                // Falls back to the default Unit's type, which may be inherited, so it can differ
                // from the constructor default's type.
                return this.GetDefaultValue().Type;
            }
            set
            {
                if (this.Setting != null)
                {
                    (this.Setting as DimensionSetting).Value.Value = new Unit((this.Setting as DimensionSetting).Value.Value.Value, value);
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }

        public IEnumerable<UnitType> AvailableUnitTypes
        {
            get
            {
                // Lists every member of UnitType, with no filtering, as a new array built on each
                // read.
                return (UnitType[]) Enum.GetValues(typeof(UnitType));
            }
        }
    }

    /// <summary>
    /// Edits a setting that refers to an enumeration and presents it as the matching
    /// EnumerationInfo from the list given to the constructor.
    /// </summary>
    public class EnumerationReferenceSettingProxy : BaseSettingProxy
    {
        /// <summary>
        /// Lookup list for turning a stored enumeration reference into an EnumerationInfo; it is
        /// checked for null once and never replaced.
        /// </summary>
        private readonly IEnumerable<EnumerationInfo> availableEnumerations;

        private EnumerationInfo GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is EnumerationReferenceSetting))
            {
                // An inherited reference is mapped through availableEnumerations with ==, and a
                // reference that is not in the list yields null rather than an error.
                return this.availableEnumerations.Where<EnumerationInfo>(c => c.Enumeration == (setting as EnumerationReferenceSetting).Value.Value).FirstOrDefault<EnumerationInfo>();
            }
            return null;
        }

        protected override void OnSettingChanged()
        {
            // Guards the "as EnumerationReferenceSetting" casts in Value from seeing another
            // setting type.
            if ((this.Setting != null) && !(this.Setting is EnumerationReferenceSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            base.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        public EnumerationReferenceSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, IEnumerable<EnumerationInfo> availableEnumerations) : base(access, key, isEditable, title, description, link)
        {
            ObjectHelper.CheckNotNull(availableEnumerations, "availableEnumerations");
            this.availableEnumerations = availableEnumerations;
        }

        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            EnumerationReferenceSetting setting = new EnumerationReferenceSetting(false);
            setting.Key.Value = base.Key;
            // A new setting starts with no reference, unlike the scalar proxies that copy their
            // default into it.
            setting.Value.Value = null;
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is EnumerationReferenceSetting));
        }

        public EnumerationInfo Value
        {
            get
            {
                if (this.Setting != null)
                {
                    // The stored reference is looked up anew on each read, so the result follows
                    // the current contents of availableEnumerations; no match gives null.
                    return this.availableEnumerations.Where<EnumerationInfo>(c => c.Enumeration == (this.Setting as EnumerationReferenceSetting).Value.Value).FirstOrDefault<EnumerationInfo>();
                }
                return this.GetDefaultValue();
            }
            set
            {
                // Only the Enumeration of the chosen info is stored, and a null info clears the
                // reference.
                if (this.Setting != null)
                {
                    (this.Setting as EnumerationReferenceSetting).Value.Value = value != null ? value.Enumeration : null;
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not set!");
                }
            }
        }

        public IEnumerable<EnumerationInfo> AvailableEnumerations
        {
            get
            {
                return this.availableEnumerations;
            }
        }
    }

    /// <summary>
    /// Edits a string setting whose value must be one of a fixed list of allowed strings.
    /// </summary>
    public class EnumerationSettingProxy : BaseSettingProxy
    {
        private string defaultValue;
        /// <summary>
        /// Allowed values, checked only when Value is assigned; reads and CreateSetting do not
        /// check against it.
        /// </summary>
        private IEnumerable<string> availableValues;

        /// <summary>
        /// Prefers an inherited EnumerationSetting's string over the constructor default, with the
        /// same type filtering as the other proxies.
        /// </summary>
        private string GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is EnumerationSetting))
            {
                return (setting as EnumerationSetting).Value.Value;
            }
            return this.defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        protected override void OnSettingChanged()
        {
            if ((this.Setting != null) && !(this.Setting is EnumerationSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            base.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        public EnumerationSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, string defaultValue, IEnumerable<string> availableValues) : base(access, key, isEditable, title, description, link)
        {
            ObjectHelper.CheckNotNull(availableValues, "availableValues");
            this.defaultValue = defaultValue;
            this.availableValues = availableValues;
        }

        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            EnumerationSetting setting = new EnumerationSetting(false);
            setting.Key.Value = base.Key;
            // The default is copied without checking it against availableValues, so a new setting
            // can hold a string that the Value setter would reject.
            setting.Value.Value = this.GetDefaultValue();
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is EnumerationSetting));
        }

        public string Value
        {
            get
            {
                if (this.Setting != null)
                {
                    return (this.Setting as EnumerationSetting).Value.Value;
                }
                return this.GetDefaultValue();
            }
            set
            {
                if (this.Setting != null)
                {
                    // Membership uses the default string equality, so it is case-sensitive, and
                    // null is accepted only if the list itself contains null.
                    if (Enumerable.Contains<string>(this.availableValues, value))
                    {
                        (this.Setting as EnumerationSetting).Value.Value = value;
                    }
                    else
                    {
                        throw new InvalidOperationException("Cannot set value: does not match any of available values!");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }

        public IEnumerable<string> AvailableValues
        {
            get
            {
                return this.availableValues;
            }
        }
    }

    /// <summary>
    /// Binds a GlobalizedKeyValuesSetting to the generic collection proxy; ExtractData hands the
    /// base class the setting's KeyValues collection.
    /// </summary>
    public class GlobalizedKeyValuesSettingProxy : CollectionSettingProxy<GlobalizedKeyValuesProxy, GlobalizedKeyValues, GlobalizedKeyValueProxy, GlobalizedKeyValue, GlobalizedKeyValuesSetting>
    {
        protected override GlobalizedKeyValues ExtractData(GlobalizedKeyValuesSetting setting)
        {
            return setting.KeyValues;
        }

        public GlobalizedKeyValuesSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link) : base(access, key, isEditable, title, description, link)
        {
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is GlobalizedKeyValuesSetting));
        }
    }

    /// <summary>
    /// Same pattern as the key-values proxy, exposing a GlobalizedShortStringSetting's Strings
    /// collection.
    /// </summary>
    public class GlobalizedShortStringSettingProxy : CollectionSettingProxy<GlobalizedShortStringsProxy, GlobalizedShortStrings, GlobalizedShortStringProxy, GlobalizedShortString, GlobalizedShortStringSetting>
    {
        protected override GlobalizedShortStrings ExtractData(GlobalizedShortStringSetting setting)
        {
            return setting.Strings;
        }

        public GlobalizedShortStringSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link) : base(access, key, isEditable, title, description, link)
        {
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is GlobalizedShortStringSetting));
        }
    }

    /// <summary>
    /// Edits a single reference to a content class and exposes it as a ContentClassInfo looked up
    /// in availableClasses, mirroring the enumeration reference proxy.
    /// </summary>
    public class InnerContentClassReferenceSettingProxy : BaseSettingProxy
    {
        private readonly IEnumerable<ContentClassInfo> availableClasses;

        private ContentClassInfo GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is InnerContentClassReferenceSetting))
            {
                // Maps the inherited class reference through availableClasses; a class that is not
                // in the list gives null.
                return this.availableClasses.Where<ContentClassInfo>(c => c.ContentClass == (setting as InnerContentClassReferenceSetting).Value.Value).FirstOrDefault<ContentClassInfo>();
            }
            return null;
        }

        protected override void OnSettingChanged()
        {
            if ((this.Setting != null) && !(this.Setting is InnerContentClassReferenceSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            base.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        public InnerContentClassReferenceSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, IEnumerable<ContentClassInfo> availableClasses) : base(access, key, isEditable, title, description, link)
        {
            ObjectHelper.CheckNotNull(availableClasses, "availableClasses");
            this.availableClasses = availableClasses;
        }

        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            InnerContentClassReferenceSetting setting = new InnerContentClassReferenceSetting(false);
            setting.Key.Value = base.Key;
            // Starts the new setting with no class reference rather than copying the inherited
            // default.
            setting.Value.Value = null;
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is InnerContentClassReferenceSetting));
        }

        public ContentClassInfo Value
        {
            get
            {
                if (this.Setting != null)
                {
                    // No matching ContentClassInfo gives null, even though the setting itself
                    // still holds a reference.
                    return this.availableClasses.Where<ContentClassInfo>(c => c.ContentClass == (this.Setting as InnerContentClassReferenceSetting).Value.Value).FirstOrDefault<ContentClassInfo>();
                }
                return this.GetDefaultValue();
            }
            set
            {
                if (this.Setting != null)
                {
                    (this.Setting as InnerContentClassReferenceSetting).Value.Value = value != null ? value.ContentClass : null;
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not set!");
                }
            }
        }

        public IEnumerable<ContentClassInfo> AvailableClasses
        {
            get
            {
                return this.availableClasses;
            }
        }
    }

    /// <summary>
    /// Edits a collection of content class references and passes the known classes on to the
    /// collection proxy it creates.
    /// </summary>
    public class InnerContentClassReferencesSettingProxy : CollectionSettingProxy<ClassReferenceCollectionProxy, ContentClassReferenceCollection, ClassReferenceProxy, ContentClassReference, InnerContentClassReferencesSetting>
    {
        private IEnumerable<ContentClassInfo> availableClasses;

        protected override ContentClassReferenceCollection ExtractData(InnerContentClassReferencesSetting setting)
        {
            return setting.Classes;
        }

        /// <summary>
        /// Overrides how the collection proxy is built so that it receives availableClasses
        /// together with the setting's Classes. The "as" cast assumes the base class passes an
        /// InnerContentClassReferencesSetting.
        /// </summary>
        protected override ClassReferenceCollectionProxy CreateCollectionProxy(BaseSetting setting)
        {
            return new ClassReferenceCollectionProxy((setting as InnerContentClassReferencesSetting).Classes, this.availableClasses);
        }

        public InnerContentClassReferencesSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, IEnumerable<ContentClassInfo> availableClasses) : base(access, key, isEditable, title, description, link)
        {
            ObjectHelper.CheckNotNull(availableClasses, "availableClasses");
            this.availableClasses = availableClasses;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is InnerContentClassReferencesSetting));
        }
    }

    /// <summary>
    /// Edits an integer setting with an inherited or constructor default.
    /// </summary>
    public class IntSettingProxy : BaseSettingProxy
    {
        private int defaultValue;

        /// <summary>
        /// Returns the inherited IntSetting's value when access supplies one with this key, else
        /// the constructor default.
        /// </summary>
        private int GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is IntSetting))
            {
                return (setting as IntSetting).Value.Value;
            }
            return this.defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        protected override void OnSettingChanged()
        {
            // Keeps the IntSetting casts in Value valid; a null Setting is allowed and means the
            // default is shown.
            if ((this.Setting != null) && !(this.Setting is IntSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            base.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        public IntSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, int defaultValue) : base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            IntSetting setting = new IntSetting(false);
            setting.Key.Value = base.Key;
            // Copies the current default, inherited if present, so the new setting first shows
            // what the user saw before it existed.
            setting.Value.Value = this.GetDefaultValue();
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is IntSetting));
        }

        public int Value
        {
            get
            {
                if (this.Setting != null)
                {
                    return (this.Setting as IntSetting).Value.Value;
                }
                return this.GetDefaultValue();
            }
            set
            {
                // The value is written unchecked; any range rules belong to the caller.
                if (this.Setting != null)
                {
                    (this.Setting as IntSetting).Value.Value = value;
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }
    }

    /// <summary>
    /// Edits a string setting with no allowed-value list, defaulting the same way as
    /// IntSettingProxy.
    /// </summary>
    public class LongStringSettingProxy : BaseSettingProxy
    {
        private string defaultValue;

        private string GetDefaultValue()
        {
            BaseSetting setting = null;
            // do we have it inherited?
            if (this.access.GetInheritedSetting(this, ref setting) && (setting is LongStringSetting))
            {
                return (setting as LongStringSetting).Value.Value;
            }
            return this.defaultValue;
        }

        protected override void OnEditedChanged(bool value)
        {
            base.OnEditedChanged(value);
        }

        protected override void OnSettingChanged()
        {
            if ((this.Setting != null) && !(this.Setting is LongStringSetting))
            {
                throw new InvalidOperationException("Internal error: invalid setting type!");
            }
            base.OnPropertyChanged("Value");
            base.OnSettingChanged();
        }

        public LongStringSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, string defaultValue) : base(access, key, isEditable, title, description, link)
        {
            this.defaultValue = defaultValue;
        }

        public override void NotifyDefaultValueChanged()
        {
            base.OnPropertyChanged("Value");
        }

        public override BaseSetting CreateSetting()
        {
            LongStringSetting setting = new LongStringSetting(false);
            setting.Key.Value = base.Key;
            // The inherited or constructor default, which may be null, becomes the new setting's
            // initial text.
            setting.Value.Value = this.GetDefaultValue();
            return setting;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            return ((setting.Key.Value == base.Key) && (setting is LongStringSetting));
        }

        public string Value
        {
            get
            {
                if (this.Setting != null)
                {
                    return (this.Setting as LongStringSetting).Value.Value;
                }
                return this.GetDefaultValue();
            }
            set
            {
                if (this.Setting != null)
                {
                    (this.Setting as LongStringSetting).Value.Value = value;
                }
                else
                {
                    throw new InvalidOperationException("Attempt to set value when setting is not available!");
                }
            }
        }
    }

    /// <summary>
    /// Settings container that never supplies inherited values, so proxies it serves show their own
    /// constructor defaults.
    /// </summary>
    public class ODataSettingsProxy : SettingsProxy
    {
        /// <summary>
        /// Returning false leaves value untouched and reports that no inherited setting exists.
        /// </summary>
        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // there are no defaults, they are handed in separate proxies
            return false;
        }

        public ODataSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations, IEnumerable<PropertyInfo> properties, IEnumerable<EnumerationInfo> enumerations, Norrovio.OntologyDesigner.Specialized.Settings.SettingsRepository settingsRepository) : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
        }
    }

    /// <summary>
    /// Settings container that takes inherited values from the property changed by a
    /// BasePropertyChange; subclasses choose which of that property's Settings to read.
    /// </summary>
    public abstract class BasePropertyChangeSettingsProxy : SettingsProxy
    {
        /// <summary>
        /// Set once in the constructor and checked for null there, so the lookup below can
        /// dereference it.
        /// </summary>
        private BasePropertyChange editedChange;

        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // The first setting whose key equals the sender's key is taken, whatever its type. The
            // sender's own GetDefaultValue then rejects it if the type differs.
            BaseSetting setting = this.GetSettings(this.editedChange.ChangedProperty.Value).FirstOrDefault(s => s.Key.Value == sender.Key);
            if (setting != null)
            {
                value = setting;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Supplies the settings collection of the given property that inherited values are read
        /// from.
        /// </summary>
        protected abstract Norrovio.OntologyDesigner.Specialized.Ontology.Settings GetSettings(Property property);

        protected BasePropertyChangeSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations, IEnumerable<PropertyInfo> properties, IEnumerable<EnumerationInfo> enumerations, BasePropertyChange editedChange, Norrovio.OntologyDesigner.Specialized.Settings.SettingsRepository settingsRepository) : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
            ObjectHelper.CheckNotNull(editedChange, "editedChange");
            this.editedChange = editedChange;
        }
    }
    /// <summary>
    /// Like ODataSettingsProxy, offers no inherited settings, so every proxy falls back to its
    /// constructor default.
    /// </summary>
    public class PropertyGroupSettingsProxy : SettingsProxy
    {
        protected override bool InternalGetInheritedSetting(BaseSettingProxy sender, ref BaseSetting value)
        {
            // there are no defaults, they are handed in separate proxies
            return false;
        }

        public PropertyGroupSettingsProxy(IEnumerable<ContentClassInfo> availableClasses, IEnumerable<RelationInfo> relations, IEnumerable<PropertyInfo> properties, IEnumerable<EnumerationInfo> enumerations, Norrovio.OntologyDesigner.Specialized.Settings.SettingsRepository settingsRepository) : base(availableClasses, relations, properties, enumerations, settingsRepository)
        {
        }
    }
}
