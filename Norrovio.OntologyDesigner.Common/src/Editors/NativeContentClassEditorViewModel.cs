/*
 * Presents a content class for viewing. Simple values are read from the wrapped class on each
 * access, while the property and interface proxies and the two settings proxies are built once in
 * the constructor. The settings proxies receive sorted lookup lists of classes, relations,
 * properties and enumerations from the dispatcher, plus the setting descriptions that the settings
 * repository offers for the class type. The create-change command asks the dispatcher for a change
 * object for this class and opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class NativeContentClassEditorViewModel : BaseViewModel
    {
        private ContentClass nativeClass;
        private IEnumerable<ROPropertyProxy> properties;
        private IEnumerable<ClassReferenceProxy> interfaces;
        private SettingsProxy runtimeSettingsProxy;
        private SettingsProxy settingsProxy;
        private ContentClassSettingsProvider settingsProvider;
        private ContentClassSettingsProvider runtimeSettingsProvider;

        /// <summary>
        /// Treats the stored base64 text as raw 16x16 Bgra32 pixels. Stride is 16 * 32 / 8 = 64
        /// bytes per row, so 16 rows take 1024 bytes. A null or empty string yields no icon.
        /// </summary>
        private BitmapSource GetIcon()
        {
            string iconBase64 = nativeClass.Icon.Value;
            if (String.IsNullOrEmpty(iconBase64))
                return null;
            byte[] imageBytes = Convert.FromBase64String(iconBase64);
            WriteableBitmap image = new WriteableBitmap(16, 16, 72, 72, PixelFormats.Bgra32, null);
            image.WritePixels(new Int32Rect(0, 0, 16, 16), imageBytes, 16 * PixelFormats.Bgra32.BitsPerPixel / 8, 0);
            return image;
        }

        private void DoCreateChange()
        {
            // The change object returned by the dispatcher is opened at once, so the user lands in
            // its editor.
            var newChange = editorDispatcher.CreateChangeFor(nativeClass);
            editorDispatcher.OpenItem(newChange);
        }

        public NativeContentClassEditorViewModel(object nativeClass, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            // The type is checked before the cast, so a wrong argument fails with
            // ArgumentException rather than leaving nativeClass null.
            ObjectHelper.CheckNotNull(nativeClass, "nativeClass");
            if (!(nativeClass is ContentClass))
                throw new System.ArgumentException("nativeClass");
            this.nativeClass = nativeClass as ContentClass;
            // ToList builds the proxies a single time, so the bound lists return the same proxy
            // instances on every read.
            properties = this.nativeClass.Properties.Select(p => new ROPropertyProxy(p)).ToList();
            interfaces = this.nativeClass.Interfaces.Select(i => new ClassReferenceProxy(i)).ToList();
            settingsProvider = editorDispatcher.GetSettingsRepository().ContentClassSettingsProvider;
            runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().ContentClassRuntimeSettingsProvider;
            // Each lookup list starts with an info that wraps null, which gives the pickers an
            // empty choice. Union drops entries equal to ones already present, and the type's
            // comparer sets the order.
            var availableClasses =
                new ContentClassInfo[] { new ContentClassInfo(null) }.Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c))).OrderBy(c => c, ContentClassInfo.Comparer).ToList();
            var availableRelations =
                new RelationInfo[] { new RelationInfo(null) }.Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r))).OrderBy(r => r, RelationInfo.Comparer).ToList();
            var availableProperties =
                new PropertyInfo[] { new PropertyInfo(null) }.Union(editorDispatcher.GetProperties().Select(p => new PropertyInfo(p))).OrderBy(p => p, PropertyInfo.Comparer).ToList();
            var availableEnumerations =
                new EnumerationInfo[] { new EnumerationInfo(null) }.Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e))).OrderBy(e => e, EnumerationInfo.Comparer).ToList();
            // Both proxies share the same lookup lists. When a provider is null, AvailableSettings
            // falls back to an empty list instead of calling GetInfos.
            settingsProxy =
                new ContentClassSettingsProxy(availableClasses, availableRelations, availableProperties, dispatcher.GetContentClassChanges(), availableEnumerations, this.nativeClass, editorDispatcher.GetSettingsRepository())
                {
                    Settings = this.nativeClass.Settings,
                    AvailableSettings = settingsProvider == null ?
                        new List<BaseSettingInfo>() :
                        settingsProvider.GetInfos(this.nativeClass.ClassType.Value)
                };
            runtimeSettingsProxy =
                new ContentClassRuntimeSettingsProxy(availableClasses, availableRelations, availableProperties, dispatcher.GetContentClassChanges(), availableEnumerations, this.nativeClass, editorDispatcher.GetSettingsRepository())
                {
                    Settings = this.nativeClass.RuntimeSettings,
                    AvailableSettings = runtimeSettingsProvider == null ?
                        new List<BaseSettingInfo>() :
                        runtimeSettingsProvider.GetInfos(this.nativeClass.ClassType.Value)
                };
            CreateChangeCommand = new SimpleCommand(obj =>
                {
                    DoCreateChange();
                });
        }

        public string ClassName
        {
            get
            {
                return nativeClass.ClassName.Value;
            }
        }

        public ContentClassTypes Type
        {
            get
            {
                return nativeClass.ClassType.Value;
            }
        }

        public string Namespace
        {
            get
            {
                return nativeClass.Namespace.Value;
            }
        }

        public string TableName
        {
            get
            {
                return nativeClass.TableName.Value;
            }
        }

        public ContentClassInfo InheritGuid
        {
            get
            {
                // A fresh ContentClassInfo wraps the stored value on each read; ReplaceClass below
                // works the same way.
                return new ContentClassInfo(nativeClass.InheritGuid.Value);
            }
        }

        public ContentClassInfo ReplaceClass
        {
            get
            {
                return new ContentClassInfo(nativeClass.ReplaceClass.Value);
            }
        }

        public BitmapSource Icon
        {
            get
            {
                // The bitmap is decoded again on every read of Icon.
                return GetIcon();
            }
        }

        public IEnumerable<ROPropertyProxy> Properties
        {
            get
            {
                return properties;
            }
        }

        public Globalization Globalization
        {
            get
            {
                return nativeClass.Globalization;
            }
        }

        public IEnumerable<ClassReferenceProxy> Interfaces
        {
            get
            {
                return interfaces;
            }
        }

        public SettingsProxy Settings
        {
            get
            {
                return settingsProxy;
            }
        }

        public SettingsProxy RuntimeSettings
        {
            get
            {
                return runtimeSettingsProxy;
            }
        }

        public bool RuntimeSettingsVisible
        {
            get
            {
                // True only when the runtime proxy yields at least one element, so an empty
                // runtime section is reported as not visible.
                return runtimeSettingsProxy != null && runtimeSettingsProxy.Any();
            }
        }

        public string PropertyPositions
        {
            get
            {
                // The stored position string is shown after IndentPositions, while
                // ResultingPositions asks the dispatcher to generate one from the class on every
                // read.
                return ContentClassHelper.IndentPositions(nativeClass.PropertyPositions.Value);
            }
        }

        public string ResultingPositions
        {
            get
            {
                return editorDispatcher.GeneratePropertyPositions(nativeClass);
            }
        }

        public ICommand CreateChangeCommand
        {
            get;
            private set;
        }

        public string NativeText
        {
            get
            {
                DefinitionMetadata meta = (nativeClass.Metadata as DefinitionMetadata);
                // Native status takes precedence over template membership. The result is an HTML
                // fragment, with the definition name passed to FillWith for the {0} slot, or null
                // for any other class.
                if (meta.IsNative)
                    return "<p>This class is native.</p>";
                else if (meta.IsTemplate)
                    return "<p>This class belongs to template <b>{0}</b>.</p>"
                        .FillWith(meta.DefinitionName);
                else
                    return null;
            }
        }

        public string Guid
        {
            get
            {
                return nativeClass.Guid.Value.ToString();
            }
        }

        public override Base.Ontology.BaseObject EditedObject
        {
            get
            {
                return nativeClass;
            }
        }
    }
}
