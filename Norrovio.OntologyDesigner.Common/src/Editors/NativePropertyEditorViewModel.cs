/*
 * View model for a read-only editor that shows one native or template property of a content class.
 * The constructor does most of the work. It pulls settings providers and the lists of classes,
 * relations, properties and enumerations from the editor dispatcher. From these it builds two
 * settings proxies, one for design-time settings and one for runtime settings, plus a data values
 * proxy restricted to native property classes. The getters then expose these proxies and read
 * other fields straight from the property. Two commands navigate to the owning class or open a
 * change item for the property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors {
    public class NativePropertyEditorViewModel: BaseViewModel {
        private Property property;
        private DataValuesProxy dataValuesProxy;
        private SettingsProxy settingsProxy;
        private SettingsProxy runtimeSettingsProxy;
        /// <summary>
        /// Either provider may be null; the constructor then gives the matching proxy an empty list
        /// of available settings.
        /// </summary>
        private PropertySettingsProvider settingsProvider;
        private PropertySettingsProvider runtimeSettingsProvider;


        /// <summary>
        /// A property with no resolvable owning class raises InvalidOperationException here instead
        /// of silently doing nothing.
        /// </summary>
        private void DoReturnToClass() {
            ContentClass contentClass = GetContentClass();
            if(contentClass != null) {
                editorDispatcher.OpenItem(contentClass);
            } else {
                throw new InvalidOperationException("Internal error: edited property is not attached to any class!");
            }
        }


        private void DoCreateChange() {
            var change = editorDispatcher.CreateChangeFor(property);
            editorDispatcher.OpenItem(change);
        }


        /// <summary>
        /// Walks property, then ParentCollection as a typed Property collection, then its Parent as
        /// a ContentClass. It returns null at the first missing or differently typed link, for
        /// example a property held in an untyped collection.
        /// </summary>
        private ContentClass GetContentClass() {
            if(property == null || property.ParentCollection == null || !(property.ParentCollection is BaseTypedItemCollection<Property>) ||
                (property.ParentCollection as BaseTypedItemCollection<Property>).Parent == null ||
                !((property.ParentCollection as BaseTypedItemCollection<Property>).Parent is ContentClass)) {
                return null;
            }
            return (property.ParentCollection as BaseTypedItemCollection<Property>).Parent as ContentClass;
        }


        /// <summary>
        /// A null argument fails the not-null check, and a non-Property object raises
        /// ArgumentException; the lookup lists built below are shared by both settings proxies.
        /// </summary>
        public NativePropertyEditorViewModel(object property, IEditorDispatcher dispatcher) : base(dispatcher) {
            ObjectHelper.CheckNotNull(property, "property");
            if(!(property is Property)) {
                throw new ArgumentException("property");
            }
            this.property = property as Property;
            settingsProvider = editorDispatcher.GetSettingsRepository().PropertySettingsProvider;
            runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().PropertyRuntimeSettingsProvider;
            // Each list starts with an entry wrapping null, then merges in one info per dispatcher
            // item. Union drops duplicates by the info type's equality, and OrderBy sorts with
            // that type's Comparer, so where the null entry lands depends on the comparer. The
            // same pattern is used for relations, properties and enumerations.
            List<ContentClassInfo> classes = new ContentClassInfo[] {
                    new ContentClassInfo(null)
                }.Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c))).OrderBy(c => c, ContentClassInfo.Comparer).ToList();
            List<RelationInfo> relations = new RelationInfo[] {
                new RelationInfo(null)
            }.Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r))).OrderBy(r => r, RelationInfo.Comparer).ToList();
            List<Norrovio.OntologyDesigner.Common.Data.PropertyInfo> properties = new Norrovio.OntologyDesigner.Common.Data.PropertyInfo[] {
                new Norrovio.OntologyDesigner.Common.Data.PropertyInfo(null)
            }.Union(editorDispatcher.GetProperties().Select(p => new Norrovio.OntologyDesigner.Common.Data.PropertyInfo(p))).OrderBy(p => p, Norrovio.OntologyDesigner.Common.Data.PropertyInfo.Comparer).ToList();
            List<EnumerationInfo> enumerations = new EnumerationInfo[] {
                new EnumerationInfo(null)
            }.Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e))).OrderBy(e => e, EnumerationInfo.Comparer).ToList();
            settingsProxy = new PropertySettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository()) {
                Settings = (property as Property).Settings
            };
            // The available settings depend on the property's class: the provider is queried with
            // the GUID held by PropertyClassGuid.
            settingsProxy.AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos((property as Property).PropertyClassGuid.Value.Guid.Value);
            // Same lookup lists as the design-time proxy, but bound to RuntimeSettings and filled
            // from the runtime provider.
            runtimeSettingsProxy = new PropertyRuntimeSettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository()) {
                Settings = (property as Property).RuntimeSettings
            };
            runtimeSettingsProxy.AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos((property as Property).PropertyClassGuid.Value.Guid.Value);
            // Only property classes whose metadata is marked native are offered to the data values
            // proxy.
            List<PropertyClass> propertyClasses = editorDispatcher.GetPropertyClasses().Where(pc => (pc.Metadata as DefinitionMetadata).IsNative).ToList();
            // The data values proxy receives the property's code name and class GUID along with
            // its data values.
            dataValuesProxy = new DataValuesProxy(propertyClasses, (property as Property).DataValues, (property as Property).CodeName.Value, (property as Property).PropertyClassGuid.Value);
            ReturnToClass = new SimpleCommand(obj => DoReturnToClass());
            CreateChangeCommand = new SimpleCommand(obj => DoCreateChange());
        }


        public ICommand ReturnToClass {
            get;
            private set;
        }


        public String CodeName {
            get { return property.CodeName.Value; }
        }


        public String ClassName {
            get {
                ContentClass contentClass = GetContentClass();
                return contentClass != null ? contentClass.ClassName.Value : null;
            }
        }


        /// <summary>
        /// A new info object is built on each read, so two reads do not return the same instance.
        /// </summary>
        public PropertyClassInfo PropertyClassGuid {
            get { return new PropertyClassInfo(property.PropertyClassGuid.Value); }
        }


        public bool LoadByDefault {
            get { return property.LoadByDefault.Value; }
        }


        public SettingsProxy Settings {
            get { return settingsProxy; }
        }


        public SettingsProxy RuntimeSettings {
            get { return runtimeSettingsProxy; }
        }


        /// <summary>
        /// True only when the runtime proxy exists and enumerates at least one element, so an empty
        /// runtime section stays hidden.
        /// </summary>
        public bool RuntimeSettingsVisible {
            get { return runtimeSettingsProxy != null && runtimeSettingsProxy.Any(); }
        }


        public DataValuesProxy DataValues {
            get { return dataValuesProxy; }
        }


        public Globalization Globalization {
            get { return property.Globalization; }
        }


        public ICommand CreateChangeCommand {
            get;
            private set;
        }


        /// <summary>
        /// Native wins over template; null when the property is neither.
        /// </summary>
        public String NativeText {
            get {
                DefinitionMetadata metadata = (property.Metadata as DefinitionMetadata);
                if(metadata.IsNative) {
                    return "<p>This property is native.</p>";
                }
                if(metadata.IsTemplate) {
                    return StringHelper.FillWith("<p>This property belongs to template <b>{0}</b>.</p>", metadata.DefinitionName);
                }
                return null;
            }
        }


        /// <summary>
        /// Icon resource key built from the property by ImageUtils.
        /// </summary>
        public String Icon {
            get { return ImageUtils.GeneratePropertyIconKey(property); }
        }
        

        public String Guid {
            get { return property.Guid.Value.ToString(); }
        }


        /// <summary>
        /// The object that NativePropertyEditor compares by reference to decide whether it is
        /// already editing an item.
        /// </summary>
        public override BaseObject EditedObject {
            get {
                return property;
            }
        }
    }
}
