/*
 * Presents a ContentClassChange for display and editing, reading most values through the class it
 * changes. The constructor snapshots the class's properties and interfaces as proxies and builds
 * sorted lookup lists of classes, relations, properties and enumerations. Those lists feed two
 * settings proxies, one for the change's Settings and one for its RuntimeSettings. The icon is
 * kept on the change as base64 of raw 16x16 Bgra32 pixels: GetIcon decodes it on every read and
 * SetIcon re-encodes any 16x16 image into that layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Common.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class ContentClassChangeEditorViewModel : BaseChangeViewModel
    {
        /// <summary>
        /// The edited change, assigned once in the constructor; every display property reads
        /// through it or through its ChangedClass.
        /// </summary>
        private ContentClassChange change;
        private IEnumerable<ROPropertyProxy> properties;
        private IEnumerable<ClassReferenceProxy> interfaces;

        private SettingsProxy settingsProxy;
        private SettingsProxy runtimeSettingsProxy;

        private ContentClassSettingsProvider settingsProvider;
        private ContentClassSettingsProvider runtimeSettingsProvider;

        /// <summary>
        /// The stored value is raw pixel bytes, not an encoded image file: each row is 16 * 32 / 8
        /// = 64 bytes and 16 rows give 1024 bytes. A null or empty value yields no icon, and each
        /// call builds a new bitmap.
        /// </summary>
        private BitmapSource GetIcon()
        {
            var base64 = change.Icon.Value;

            if (String.IsNullOrEmpty(base64)) return null;

            var data = Convert.FromBase64String(base64);
            var bitmap = new WriteableBitmap(16, 16, 72f, 72f, PixelFormats.Bgra32, null);
            // The stride of 64 bytes per row must match the layout SetIcon writes, or the rows
            // would shear.
            bitmap.WritePixels(new Int32Rect(0, 0, 16, 16), data, (16 * PixelFormats.Bgra32.BitsPerPixel) / 8, 0);

            return bitmap;
        }

        /// <summary>
        /// Converting to Bgra32 first lets a source in any pixel format end up in the byte layout
        /// GetIcon expects. For 16x16 the buffer is 16 * 16 * 32 / 8 = 1024 bytes.
        /// </summary>
        private void SetIcon(BitmapSource icon)
        {
            // Other sizes are rejected before the change is touched, so its stored icon stays as
            // it was.
            if (icon.PixelWidth != 16 || icon.PixelHeight != 16) throw new ArgumentException("Icon should be exactly 16x16 pixels of size!");

            var formattedBitmap = new FormatConvertedBitmap(icon, PixelFormats.Bgra32, null, 0);
            var stride = formattedBitmap.PixelWidth * PixelFormats.Bgra32.BitsPerPixel / 8;
            var data = new byte[formattedBitmap.PixelWidth * formattedBitmap.PixelHeight * PixelFormats.Bgra32.BitsPerPixel / 8];

            formattedBitmap.CopyPixels(data, stride, 0);

            change.Icon.Value = Convert.ToBase64String(data);
        }

        public ContentClassChangeEditorViewModel(Object item, IEditorDispatcher dispatcher)
            : base(item as ContentClassChange, (item as ContentClassChange).ChangedClass.Value, dispatcher)
        {
            if (!(item is ContentClassChange)) throw new ArgumentException("item");

            change = item as ContentClassChange;

            // The proxies are materialized once with ToList, so bindings always see the same
            // instances. Properties added to the class later do not appear here.
            properties = (change.ChangedClass.Value.Properties
                .Select((p) => { return new ROPropertyProxy(p); })
                .ToList());

            interfaces = (change.ChangedClass.Value.Interfaces
                .Select((i) => { return new ClassReferenceProxy(i); })
                .ToList());

            this.settingsProvider = editorDispatcher.GetSettingsRepository().ContentClassSettingsProvider;
            this.runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().ContentClassRuntimeSettingsProvider;

            // Each lookup list starts with an info wrapping null, so "none" is offered as a
            // choice. Union drops duplicates under the type's default equality, and the list is
            // then ordered with the type's own comparer.
            var classInfos = new ContentClassInfo[] { new ContentClassInfo(null) }
                .Union(editorDispatcher.GetContentClasses().Select((c) => { return new ContentClassInfo(c); }))
                .OrderBy((c) => { return c; }, ContentClassInfo.Comparer)
                .ToList();
            var relationInfos = new RelationInfo[] { new RelationInfo(null) }
                .Union(editorDispatcher.GetRelations().Select((r) => { return new RelationInfo(r); }))
                .OrderBy((r) => { return r; }, RelationInfo.Comparer)
                .ToList();
            var propertyInfos = new PropertyInfo[] { new PropertyInfo(null) }
                .Union(editorDispatcher.GetProperties().Select((p) => { return new PropertyInfo(p); }))
                .OrderBy((p) => { return p; }, PropertyInfo.Comparer)
                .ToList();
            var enumerationInfos = new EnumerationInfo[] { new EnumerationInfo(null) }
                .Union(editorDispatcher.GetEnumerations().Select((e) => { return new EnumerationInfo(e); }))
                .OrderBy((e) => { return e; }, EnumerationInfo.Comparer)
                .ToList();

            // Both settings proxies share the same lookup lists and the same change. This one
            // edits Settings, and the one below edits RuntimeSettings.
            this.settingsProxy = new ContentClassChangeSettingsProxy(
                classInfos, relationInfos, propertyInfos, dispatcher.GetContentClassChanges(), enumerationInfos, this.change, editorDispatcher.GetSettingsRepository()
            ) { Settings = this.change.Settings };
            // Which settings are offered depends on the class type. Without a provider, the proxy
            // gets an empty list and offers nothing.
            this.settingsProxy.AvailableSettings = (this.settingsProvider == null ? new List<BaseSettingInfo>() : this.settingsProvider.GetInfos(change.ChangedClass.Value.ClassType.Value));

            this.runtimeSettingsProxy = new ContentClassChangeRuntimeSettingsProxy(
                classInfos, relationInfos, propertyInfos, dispatcher.GetContentClassChanges(), enumerationInfos, this.change, editorDispatcher.GetSettingsRepository()
            ) { Settings = this.change.RuntimeSettings };
            this.runtimeSettingsProxy.AvailableSettings = (this.runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : this.runtimeSettingsProvider.GetInfos(change.ChangedClass.Value.ClassType.Value));
        }

        #region properties used for display

        public String ClassName { get { return change.ChangedClass.Value.ClassName.Value; } }

        public ContentClassTypes Type { get { return change.ChangedClass.Value.ClassType.Value; } }

        public String Namespace { get { return change.ChangedClass.Value.Namespace.Value; } }

        public String TableName { get { return change.ChangedClass.Value.TableName.Value; } }

        /// <summary>
        /// Each read wraps the stored GUID in a new info object, so two reads are separate
        /// instances.
        /// </summary>
        public ContentClassInfo InheritGuid { get { return new ContentClassInfo(change.ChangedClass.Value.InheritGuid.Value); } }

        public ContentClassInfo ReplaceClass { get { return new ContentClassInfo(change.ChangedClass.Value.ReplaceClass.Value); } }

        public Globalization Globalization { get { return change.Globalization; } }

        public IEnumerable<ClassReferenceProxy> Interfaces { get { return interfaces; } }

        public String IconSVG
        {
            get
            {
                return change.IconSVG.Value;
            }
            set
            {
                change.IconSVG.Value = value;
                OnPropertyChanged("IconSVG");
            }
        }

        /// <summary>
        /// The getter decodes the base64 on every read. The setter stores first and then notifies,
        /// so listeners read the new value.
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                return GetIcon();
            }
            set
            {
                SetIcon(value);
                OnPropertyChanged("Icon");
            }
        }

        public IEnumerable<ROPropertyProxy> Properties { get { return properties; } }

        public SettingsProxy Settings { get { return this.settingsProxy; } }

        public SettingsProxy RuntimeSettings { get { return this.runtimeSettingsProxy; } }

        /// <summary>
        /// The runtime section shows only when its proxy has at least one entry.
        /// </summary>
        public bool RuntimeSettingsVisible { get { return this.runtimeSettingsProxy != null && this.runtimeSettingsProxy.Any(); } }

        public String Guid { get { return change.ChangedClass.Value.Guid.Value.ToString(); } }

        public String PropertyPositions
        {
            get
            {
                // Shows the stored positions after the helper has formatted them.
                return ContentClassHelper.IndentPositions(change.ChangedClass.Value.PropertyPositions.Value);
            }
        }
        public String ResultingPositions
        {
            get
            {
                // Computed by the dispatcher from the current class on each read, so it can differ
                // from the stored PropertyPositions.
                return this.editorDispatcher.GeneratePropertyPositions(change.ChangedClass.Value);
            }

        }

        #endregion


        #region Properties
        /// <summary>
        /// Returns the change itself rather than the changed class given to the base constructor.
        /// </summary>
        public override BaseObject EditedObject
        {
            get
            {
                return change;
            }
        }
        #endregion
    }
}
