/*
 * Backs the WPF editor for one ontology content class: it wraps the class's fields as bindable
 * properties and raises change notifications so the view and the dispatcher's tree stay in step.
 * The constructor snapshots lookup lists from the dispatcher and builds the properties proxy. The
 * lists are used namespaces, eligible base classes and interface classes, plus lists of classes,
 * relations, properties and enumerations that each include a null entry for the two settings
 * proxies. A base-class change ripples outward: properties are reloaded, settings defaults
 * refreshed, the replace-class choices rebuilt and the replace class reset. Four commands act on
 * the selected property, and their availability is re-queried when the selection changes or a
 * property is moved.
 */
namespace Norrovio.OntologyDesigner.Common.Editors {
    using Data;
    using Proxies;
    using ProxiesSettingProxies = Proxies.SettingProxies;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using Norrovio.OntologyDesigner.Base.Ontology;
    using Norrovio.OntologyDesigner.Specialized.Ontology;
    using Norrovio.OntologyDesigner.Specialized.Settings;
    using System.Drawing;
    using SpecializedUtils = Norrovio.OntologyDesigner.Specialized.Utils;
    using UtilsWpf = Norrovio.Utils.Wpf;

    /// <summary>
    /// Holds one ContentClass for its whole life (the field is readonly) and reaches the rest of
    /// the model through the inherited editorDispatcher.
    /// </summary>
    public class ContentClassEditorViewModel: BaseViewModel {

        /// <summary>
        /// Requires a non-null Specialized ContentClass and throws ArgumentException for any other
        /// type. The steps are ordered because LoadPropertiesProxy and IsAvailableBaseClass read
        /// contentClass and displayInheritedProperties, so both are assigned before those calls.
        /// </summary>
        public ContentClassEditorViewModel(object newContentClass, IEditorDispatcher dispatcher) : base(dispatcher) {
            Norrovio.Utils.Helpers.ObjectHelper.CheckNotNull(newContentClass, "newContentClass");
            if (!(newContentClass is Specialized.Ontology.ContentClass)) throw new ArgumentException("newContentClass");

            // Distinct, alphabetically sorted namespaces already used by classes, offered as
            // suggestions for the Namespace field; null classes and classes with a blank namespace
            // contribute nothing.
            namespaces = editorDispatcher.GetContentClasses()
                .Where(cc => cc != null && !String.IsNullOrWhiteSpace(cc.Namespace.Value))
                .Select(cc => cc.Namespace.Value)
                .Distinct()
                .OrderBy(n => n)
                .ToList();

            this.contentClass = newContentClass as Specialized.Ontology.ContentClass;

            // Starts with only the class's own and overridden properties visible; this must be set
            // before LoadPropertiesProxy below reads it.
            displayInheritedProperties = false;
            
            LoadPropertiesProxy();
            // Base-class choices: candidates that ClassHelper.InheritsFrom reports as inheriting
            // from the edited class are dropped, then IsAvailableBaseClass keeps only types
            // compatible with the edited class's type, and the rest are sorted with
            // ContentClassInfo.Comparer.
            availableBaseClasses = new Specialized.Ontology.ContentClass[] { null }
                .Union(editorDispatcher.GetContentClasses())
                .Where(c => !SpecializedUtils.ClassHelper.InheritsFrom(c, this.contentClass))
                .Where(c => IsAvailableBaseClass(c))
                .Select(c => new ContentClassInfo(c))
                .OrderBy(p => p, ContentClassInfo.Comparer)
                .ToList();

            // Builds the ancestor list that the ReplaceClass getter searches; it walks InheritGuid
            // from contentClass, so it must run after that field is assigned.
            UpdateReplaceClasses();

            // Only interface classes can be picked as interfaces.
            interfaces = new ClassReferenceCollectionProxy(contentClass.Interfaces, editorDispatcher.GetContentClasses()
                                                                .Where(cc => cc.ClassType.Value == ContentClassTypes.Interface)
                                                                .Select(cc => new ContentClassInfo(cc))
                                                                .OrderBy(p => p, ContentClassInfo.Comparer)
                                                                .ToList());

            // Lookup lists shared by both settings proxies; each adds one entry wrapping null to
            // the dispatcher's items and is sorted by its type's comparer.
            var classes = new ContentClassInfo[] { new ContentClassInfo(null) }.Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c)))
                                                                                        .OrderBy(p => p, ContentClassInfo.Comparer)
                                                                                        .ToList();

            var relations = new RelationInfo[] { new RelationInfo(null) }.Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r)))
                                                                                       .OrderBy(r => r, RelationInfo.Comparer)
                                                                                       .ToList();

            var properties = new PropertyInfo[] { new PropertyInfo(null) }.Union(editorDispatcher.GetProperties().Select(p => new PropertyInfo(p)))
                                                                                       .OrderBy(p => p, PropertyInfo.Comparer)
                                                                                       .ToList();

            var enumerations = new EnumerationInfo[] { new EnumerationInfo(null) }.Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e)))
                                                                                           .OrderBy(e => e, EnumerationInfo.Comparer)
                                                                                           .ToList();

            // Either provider may be null; each use below falls back to an empty list of setting
            // infos in that case.
            settingsProvider = editorDispatcher.GetSettingsRepository().ContentClassSettingsProvider;
            runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().ContentClassRuntimeSettingsProvider;

            // The settings offered depend on the class type, so ContentClassTypeChanged recomputes
            // AvailableSettings when Type changes.
            settingsProxy = new ProxiesSettingProxies.ContentClassSettingsProxy(classes, relations, properties, dispatcher.GetContentClassChanges(), enumerations, this.contentClass, editorDispatcher.GetSettingsRepository()) {
                Settings = contentClass.Settings,
                AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos(contentClass.ClassType.Value),
            };

            // Same inputs as the settings proxy above, but bound to RuntimeSettings and the
            // runtime settings provider.
            runtimeSettingsProxy = new ProxiesSettingProxies.ContentClassRuntimeSettingsProxy(classes, relations, properties, dispatcher.GetContentClassChanges(), enumerations, this.contentClass, editorDispatcher.GetSettingsRepository()) {
                Settings = contentClass.RuntimeSettings,
                AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos(contentClass.ClassType.Value),
            };

            // Commands are created last; their can-execute checks read selectedProperty and
            // propertiesProxy, which are ready by now.
            this.movePropertyDownCommand = new UtilsWpf.SimpleCommand(obj => DoMovePropertyDown(), obj => CanMovePropertyDown());
            this.movePropertyUpCommand = new UtilsWpf.SimpleCommand(obj => DoMovePropertyUp(), obj => CanMovePropertyUp());
            this.createChangeCommand = new UtilsWpf.SimpleCommand(obj => DoCreateChange(), obj => CanCreateChange());
            this.removePropertyCommand = new UtilsWpf.SimpleCommand(obj => DoRemoveProperty(), obj => CanRemoveProperty());
        }

        /// <summary>
        /// With no selection the proxy is never asked; otherwise the proxy decides whether the item
        /// is already at the bottom.
        /// </summary>
        private bool CanMovePropertyDown() {
            return selectedProperty != null && propertiesProxy.CanMoveDown(selectedProperty);
        }

        private bool CanMovePropertyUp() {
            return selectedProperty != null && propertiesProxy.CanMoveUp(selectedProperty);
        }

        /// <summary>
        /// Only an exact InheritedPropertyProxy qualifies: the check compares runtime types instead
        /// of using is, so own properties and any derived proxy type are refused.
        /// </summary>
        private bool CanCreateChange() {
            return selectedProperty != null && selectedProperty.GetType() == typeof(InheritedPropertyProxy);
        }

        /// <summary>
        /// Moves the selected property one slot down, e.g. index 2 to 3. It then re-queries command
        /// availability, since the new position changes whether up or down is allowed, and reports
        /// the same indices so the tree mirrors the order.
        /// </summary>
        private void DoMovePropertyDown() {
            var index = propertiesProxy.IndexOf(selectedProperty);
            if (index == -1) throw new InvalidOperationException("Cannot move item: none is selected!");
            propertiesProxy.Move(index, index + 1);
            RefreshCommandAvailability();
            editorDispatcher.NotifyTreeStructureItemMoved(contentClass, index, index + 1);
        }

        /// <summary>
        /// Mirror of DoMovePropertyDown, e.g. index 3 moves to 2; the -1 check covers a selection
        /// that is not in the proxy.
        /// </summary>
        private void DoMovePropertyUp() {
            var index = propertiesProxy.IndexOf(selectedProperty);
            if (index == -1) throw new InvalidOperationException("Cannot move item: none is selected!");
            propertiesProxy.Move(index, index - 1);
            RefreshCommandAvailability();
            editorDispatcher.NotifyTreeStructureItemMoved(contentClass, index, index - 1);
        }

        /// <summary>
        /// Reuses the class's existing inherited-property change for the selected property if there
        /// is one, so this path does not create a second change for it; otherwise asks the
        /// dispatcher to create one, then opens it in an editor.
        /// </summary>
        private void DoCreateChange() {

            var newChange = contentClass.InheritedPropertyChanges.FirstOrDefault(c => c.ChangedProperty.Value == selectedProperty.ProxiedObject);
            if (newChange == null) newChange = editorDispatcher.CreatePropertyChangeFor(selectedProperty.ProxiedObject, contentClass);

            editorDispatcher.OpenItem(newChange);

        }

        /// <summary>
        /// Decodes the stored Base64 image on every read: the bytes go through a GDI+ Bitmap to an
        /// HBITMAP, which WPF turns into a BitmapSource. A null or empty icon string yields null.
        /// </summary>
        private BitmapSource GetIcon() {

            var icon = contentClass.Icon.Value;
            if (String.IsNullOrEmpty(icon)) return null;

            using (var stream = new MemoryStream(Convert.FromBase64String(icon)))
            using (var bitmap = (Bitmap)Image.FromStream(stream)) {
                // GetHbitmap allocates a GDI handle that the garbage collector does not track; the
                // finally block releases it even if the WPF conversion throws, otherwise each read
                // would leak a handle.
                var hBitmap = bitmap.GetHbitmap();
                try {
                    return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally {
                    DeleteObject(hBitmap);
                }
            }

        }

        /// <summary>
        /// Win32 GDI call used here to free the HBITMAP created in GetIcon.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Decides whether c may be chosen as the base of the edited class; a null class or class
        /// type on either side returns false. A ContentClass may extend a ContentClass or an
        /// AbstractClass, and an InnerContentClass may extend an InnerContentClass or an
        /// InnerContentInterface. AbstractClass, InnerContentInterface and Interface accept only
        /// their own type. Any other type value throws, which would abort the constructor.
        /// </summary>
        private bool IsAvailableBaseClass(Specialized.Ontology.ContentClass c) {

            if (c == null) return false;
            if (c.ClassType == null) return false;
            if (contentClass == null) return false;
            if (contentClass.ClassType == null) return false;

            switch (contentClass.ClassType.Value) {

                case ContentClassTypes.ContentClass:
                    return (c.ClassType.Value == ContentClassTypes.ContentClass)
                        || (c.ClassType.Value == ContentClassTypes.AbstractClass);
                case ContentClassTypes.InnerContentClass:
                    return (c.ClassType.Value == ContentClassTypes.InnerContentInterface) || (c.ClassType.Value == ContentClassTypes.InnerContentClass);
                case ContentClassTypes.AbstractClass:
                    return c.ClassType.Value == ContentClassTypes.AbstractClass;
                case ContentClassTypes.InnerContentInterface:
                    return c.ClassType.Value == ContentClassTypes.InnerContentInterface;
                case ContentClassTypes.Interface:
                    return c.ClassType.Value == ContentClassTypes.Interface;
                default:
                    throw new Exception("Unknown classtype. Unable to determine available base classes. ");

            }



        }

        /// <summary>
        /// Returns at once when the choice equals the current base. Otherwise it walks the old and
        /// new ancestor chains, from the start class up through InheritGuid until null. It finds
        /// the properties of classes that appear only in the old chain, whose inherited-property
        /// changes would be orphaned. Example: an old chain B, A and a new chain A leave B's
        /// properties, so changes to them are removed once the user confirms.
        /// </summary>
        private void SetInheritGuid(ContentClassInfo value) {

            if (value.ContentClass == contentClass.InheritGuid.Value) return;


            var oldClasses = Norrovio.OntologyDesigner.Specialized.Utils.ObjectHelper.For(contentClass.InheritGuid.Value, c => c,
                                                                                           c => c != null,
                                                                                           c => c.InheritGuid.Value).ToList();
            var newClasses = Specialized.Utils.ObjectHelper.For(value.ContentClass, c => c,
                                                                c => c != null,
                                                                c => c.InheritGuid.Value).ToList();

            var nonCommonProps = oldClasses.Except(newClasses).SelectMany(c => c.Properties).ToList();

            var removedChanges = contentClass.InheritedPropertyChanges.Where(ip => nonCommonProps.Contains(ip.ChangedProperty.Value)).ToList();

            if (removedChanges.Count > 0) {

                if (editorDispatcher.Show("Changing base class will result in losing information about some inherited property changes. " +
                                            "Are you sure?", "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes) {
                    foreach (var change in removedChanges) contentClass.InheritedPropertyChanges.Remove(change);
                }
                else {
                    // On refusal nothing is stored, but the notification makes the bound selector
                    // re-read the getter and snap back to the unchanged base class.
                    OnPropertyChanged("InheritGuid");
                    return;
                }

            }

            // The new base must be stored before LoadPropertiesProxy and OnInheritGuidChanged run,
            // since both rebuild their lists by walking InheritGuid.
            contentClass.InheritGuid.Value = value.ContentClass;

            OnPropertyChanged("InheritGuid");

            LoadPropertiesProxy();

            editorDispatcher.NotifyTreeStructureBaseClassChanged(contentClass, value.ContentClass);

            OnInheritGuidChanged();

            // The previous replace class may no longer be an ancestor, so it is reset to the entry
            // for null that UpdateReplaceClasses appends at the end of the new chain.
            ReplaceClass = availableReplaceClasses.First(cci => cci.ContentClass == null);

        }

        /// <summary>
        /// Accepts only 16x16 images and throws ArgumentException otherwise. The image is converted
        /// to 32-bit BGRA with alpha, encoded as an interlaced PNG and stored as Base64, the form
        /// GetIcon decodes.
        /// </summary>
        private void SetIcon(BitmapSource icon) {

            if ((icon.PixelWidth != 16) || (icon.PixelHeight != 16)) throw new ArgumentException("Icon should be exactly 16x16 pixels of size!");

            var source = new FormatConvertedBitmap(icon, System.Windows.Media.PixelFormats.Bgra32, null, 0);

            var stream = new MemoryStream();
            var pngEncoder = new PngBitmapEncoder { Interlace = PngInterlaceOption.On };

            pngEncoder.Frames.Add(BitmapFrame.Create(source));
            pngEncoder.Save(stream);

            contentClass.Icon.Value = Convert.ToBase64String(stream.ToArray());

        }

        /// <summary>
        /// Available settings are keyed by class type, so both proxies get a fresh list; a missing
        /// provider yields an empty one.
        /// </summary>
        private void ContentClassTypeChanged() {
            settingsProxy.AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos(contentClass.ClassType.Value);
            runtimeSettingsProxy.AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos(contentClass.ClassType.Value);
        }

        /// <summary>
        /// Settings defaults depend on the base-class chain, so both settings proxies are told to
        /// refresh, and the replace-class choices are rebuilt from the new ancestors.
        /// </summary>
        private void OnInheritGuidChanged() {
            settingsProxy.NotifyDefaultsChanged();
            runtimeSettingsProxy.NotifyDefaultsChanged();
            UpdateReplaceClasses();
        }

        /// <summary>
        /// Called after anything that can change which property commands apply, so bound buttons
        /// re-evaluate their can-execute checks.
        /// </summary>
        private void RefreshCommandAvailability() {
            movePropertyUpCommand.NotifyCanExecuteChanged();
            movePropertyDownCommand.NotifyCanExecuteChanged();
            createChangeCommand.NotifyCanExecuteChanged();
            removePropertyCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Keeps the table name in step with the class name only while the user has not customised
        /// it. If TableName still equals the snake-case form of the old class name, it is replaced
        /// with the snake-case form of the new one. The comparison needs the old name, so it runs
        /// before ClassName is overwritten.
        /// </summary>
        private void SetClassName(string value) {

            var oldShort = SpecializedUtils.NameHelper.CamelCaseToSnakeCase(contentClass.ClassName.Value, "", "");
            if (TableName == oldShort) TableName = SpecializedUtils.NameHelper.CamelCaseToSnakeCase(value, "", "");

            contentClass.ClassName.Value = value;
            OnPropertyChanged("ClassName");
            editorDispatcher.NotifyTreeStructureItemChanged(contentClass);

        }

        /// <summary>
        /// Collects the properties of all ancestors, nearest base first: for C extends B extends A
        /// it returns B's properties, then A's. The edited class's own properties are skipped by
        /// stepping to the base before the loop, and a class with no base gives an empty list.
        /// </summary>
        private IEnumerable<Property> GetInheritedProperties(Specialized.Ontology.ContentClass @class) {
            @class = @class.InheritGuid.Value;
            var props = new List<Property>();
            while (@class != null) {
                props.AddRange(@class.Properties);
                @class = @class.InheritGuid.Value;
            }
            return props;
        }

        /// <summary>
        /// Rebuilds the properties proxy from scratch. Inherited properties that have an
        /// InheritedPropertyChange in this class are always passed; the untouched inherited ones
        /// are passed only when DisplayInheritedProperties is on, and null otherwise. Example:
        /// ancestors contribute P1 and P2 and only P1 has a change, so P1 is always passed and P2
        /// only with the flag set.
        /// </summary>
        private void LoadPropertiesProxy() {

            var inheritedProperties = GetInheritedProperties(contentClass).ToList();
            var inheritedPropertiesOverridden = inheritedProperties.Where(p => contentClass.InheritedPropertyChanges.Select(c => c.ChangedProperty.Value).Contains(p)).ToList();
            var firstLevelInheritedProperties = inheritedProperties.Except(inheritedPropertiesOverridden).ToList();

            if (displayInheritedProperties) {
                propertiesProxy = new PropertiesProxy(contentClass.Properties, inheritedPropertiesOverridden, firstLevelInheritedProperties);
            }
            else {
                propertiesProxy = new PropertiesProxy(contentClass.Properties, inheritedPropertiesOverridden, null);
            }

            OnPropertyChanged(@"Properties");

        }

        /// <summary>
        /// Lists ancestors from the direct base upward. The do-while adds each step before testing,
        /// so it ends after adding the entry for null: for C extends B extends A it holds B, A,
        /// null, and for a class with no base only null.
        /// </summary>
        private void UpdateReplaceClasses() {

            var inheritedClasses = new List<ContentClassInfo>();

            var currentClass = contentClass;

            do {
                currentClass = currentClass.InheritGuid.Value;
                inheritedClasses.Add(new ContentClassInfo(currentClass));
            }
            while (currentClass != null);

            availableReplaceClasses = inheritedClasses;

            OnPropertyChanged("AvailableReplaceClasses");

        }

        /// <summary>
        /// Asks for confirmation first. On Yes, only an own property (PropertyProxy) is removed
        /// from the proxy, and the tree is told afterwards using the property captured before the
        /// removal.
        /// </summary>
        private void DoRemoveProperty() {
            if (editorDispatcher.Show(Norrovio.Utils.Helpers.StringHelper.FillWith("Are you sure you want to delete property {0}?", selectedProperty.CodeName), "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {

                if (!(selectedProperty is PropertyProxy)) throw new IOException("Internal error: cannot remove inherited property!");
                var property = selectedProperty.ProxiedObject;

                propertiesProxy.Remove(selectedProperty as PropertyProxy);

                editorDispatcher.NotifyTreeStructureItemRemoved(property);

            }
        }

        /// <summary>
        /// Uses the same test as DoRemoveProperty, so inherited entries never enable the delete
        /// command.
        /// </summary>
        private bool CanRemoveProperty() {
            return (selectedProperty != null) && (selectedProperty is PropertyProxy);
        }

        /// <summary>
        /// The dispatcher may return null, in which case nothing is added. Otherwise the new
        /// property is appended, opened in its own editor and announced to the tree under this
        /// class.
        /// </summary>
        public void AddProperty() {
            var property = editorDispatcher.NewProperty();
            if (property != null) {
                var proxy = new PropertyProxy(property);
                propertiesProxy.Add(proxy);
                editorDispatcher.OpenItem(proxy.ProxiedObject);
                editorDispatcher.NotifyTreeStructureItemAdded(contentClass, proxy.ProxiedObject);
            }
        }

        /// <summary>
        /// Rebuilds the proxy only when the removed object is one of the properties it lists; other
        /// removals are ignored.
        /// </summary>
        public override void NotifyRemovedItem(BaseObject obj) {
            if (propertiesProxy.Where(pp => pp.ProxiedObject == obj).SingleOrDefault() != null) {
                LoadPropertiesProxy();
                OnPropertyChanged("Properties");
            }
        }

        public Norrovio.OntologyDesigner.Specialized.Ontology.ContentClass ContentClass{
            get { return contentClass; }
        }

        public Norrovio.OntologyDesigner.Specialized.Ontology.Globalization Globalization{
            get { return contentClass.Globalization;}
        }

        /// <summary>
        /// Besides updating the model, the setter notifies the tree so it can reflect the new
        /// namespace.
        /// </summary>
        public string Namespace{
            get { return contentClass.Namespace.Value; }
            set {
                contentClass.Namespace.Value = value;
                OnPropertyChanged("Namespace");
                editorDispatcher.NotifyTreeStructureNamespaceChanged(contentClass);
            }
        }

        public IEnumerable<string> Namespaces{
            get { return namespaces; }
        }

        public string TableName {
            get { return contentClass.TableName.Value; }
            set {
                contentClass.TableName.Value = value;
                OnPropertyChanged("TableName");
            }
        }

        /// <summary>
        /// Reads map the stored base class back to its entry in availableBaseClasses, so a base
        /// missing from that list reads as null. Writes go through SetInheritGuid, which may ask
        /// the user and keep the old base.
        /// </summary>
        public Data.ContentClassInfo InheritGuid{
            set { SetInheritGuid(value); }
            get { return availableBaseClasses.Where(ci => ci.ContentClass == contentClass.InheritGuid.Value).FirstOrDefault(); }
        }

        /// <summary>
        /// Looks up the stored replace class among the current ancestors; a null value from the
        /// binding clears it.
        /// </summary>
        public Data.ContentClassInfo ReplaceClass {
            get { return availableReplaceClasses.Where(ci => ci.ContentClass == contentClass.ReplaceClass.Value).FirstOrDefault(); }
            set {

                if (value == null) {
                    contentClass.ReplaceClass.Value = null;
                }
                else {
                    contentClass.ReplaceClass.Value = value.ContentClass;
                }

                OnPropertyChanged("ReplaceClass");

            }
        }

        public string ClassName{
            get { return contentClass.ClassName.Value; }
            set { SetClassName(value); }
        }

        /// <summary>
        /// Changing the type also recomputes which settings both proxies offer.
        /// </summary>
        public Specialized.Ontology.ContentClassTypes Type{
            get { return contentClass.ClassType.Value; }
            set {
                contentClass.ClassType.Value = value;
                OnPropertyChanged("Type");
                ContentClassTypeChanged();
            }
        }

        /// <summary>
        /// Stored without indentation and shown indented via ContentClassHelper; ResultingPositions
        /// is notified too, because the dispatcher computes it from the stored positions.
        /// </summary>
        public string PropertyPositions {
            get { return Norrovio.OntologyDesigner.Common.Utils.ContentClassHelper.IndentPositions(contentClass.PropertyPositions.Value); }
            set {
                contentClass.PropertyPositions.Value = Norrovio.OntologyDesigner.Common.Utils.ContentClassHelper.DeindentPositions(value);
                OnPropertyChanged("PropertyPositions");
                OnPropertyChanged("ResultingPositions");
            }
        }
        
        /// <summary>
        /// Computed by the dispatcher on each read, not cached here.
        /// </summary>
        public string ResultingPositions {
            get { return editorDispatcher.GeneratePropertyPositions(contentClass); }
        }

        public IEnumerable<Data.ContentClassInfo> AvailableBaseClasses{
            get { return availableBaseClasses; }
        }

        public IEnumerable<Data.ContentClassInfo> AvailableReplaceClasses {
            get { return availableReplaceClasses; }
        }

        public ClassReferenceCollectionProxy Interfaces{
            get { return interfaces; }
        }


        public ProxiesSettingProxies.SettingsProxy Settings {
            get { return settingsProxy; }
        }

        public ProxiesSettingProxies.SettingsProxy RuntimeSettings {
            get { return runtimeSettingsProxy; }
        }

        /// <summary>
        /// True only when a runtime settings proxy exists and contains at least one entry.
        /// </summary>
        public bool RuntimeSettingsVisible {
            get { return (runtimeSettingsProxy != null) && (runtimeSettingsProxy.Any()); }
        }

        public PropertiesProxy Properties{
            get { return propertiesProxy; }
        }

        /// <summary>
        /// Each selection change re-queries the four commands before notifying the view.
        /// </summary>
        public BasePropertyProxy SelectedProperty {
            get { return selectedProperty; }
            set {
                selectedProperty = value;
                RefreshCommandAvailability();
                OnPropertyChanged("SelectedProperty");
            }
        }

        /// <summary>
        /// Each read decodes the stored image anew; writes are validated and re-encoded by SetIcon
        /// before the notification.
        /// </summary>
        public BitmapSource Icon {
            get { return GetIcon(); }
            set {
                SetIcon(value);
                OnPropertyChanged("Icon");
            }
        }

        public string IconSVG {
            get { return contentClass.IconSVG.Value; }
            set {
                contentClass.IconSVG.Value = value;
                OnPropertyChanged("IconSVG");
            }
        }

        /// <summary>
        /// Rebuilds the proxy only on a real change, since LoadPropertiesProxy replaces the whole
        /// list.
        /// </summary>
        public bool DisplayInheritedProperties {
            get { return displayInheritedProperties; }
            set {
                if (displayInheritedProperties != value) {
                    displayInheritedProperties = value;
                    LoadPropertiesProxy();
                    OnPropertyChanged("DisplayInheritedProperties");
                }
            }
        }

        public ICommand MovePropertyUpCommand {
            get { return movePropertyUpCommand; }
        }

        public ICommand MovePropertyDownCommand {
            get { return movePropertyDownCommand; }
        }

        /// <summary>
        /// Exposed as text for display; there is no setter.
        /// </summary>
        public string Guid {
            get { return contentClass.Guid.Value.ToString(); }
        }

        public override BaseObject EditedObject {
            get { return contentClass; }
        }

        public ICommand CreateChangeCommand {
            get { return createChangeCommand; }
        }

        public ICommand RemovePropertyCommand {
            get { return removePropertyCommand; }
        }

        /// <summary>
        /// The edited class; fixed at construction and read throughout.
        /// </summary>
        private readonly Specialized.Ontology.ContentClass contentClass;
        /// <summary>
        /// Replaced, not edited in place, by LoadPropertiesProxy; bindings learn of the new
        /// instance through the Properties notification.
        /// </summary>
        private PropertiesProxy propertiesProxy;
        /// <summary>
        /// Computed once in the constructor and not refreshed afterwards.
        /// </summary>
        private IEnumerable<Data.ContentClassInfo> availableBaseClasses;
        /// <summary>
        /// Rebuilt by UpdateReplaceClasses when the base class changes; its last entry wraps null.
        /// </summary>
        private IEnumerable<Data.ContentClassInfo> availableReplaceClasses;
        private ClassReferenceCollectionProxy interfaces;
        /// <summary>
        /// May be null; the command checks test for that before using it.
        /// </summary>
        private BasePropertyProxy selectedProperty;
        private List<string> namespaces;
        private ProxiesSettingProxies.SettingsProxy settingsProxy;
        private ProxiesSettingProxies.SettingsProxy runtimeSettingsProxy;

        /// <summary>
        /// May be null, as may runtimeSettingsProvider; each read checks and substitutes an empty
        /// list.
        /// </summary>
        private ContentClassSettingsProvider settingsProvider;
        private ContentClassSettingsProvider runtimeSettingsProvider;

        private UtilsWpf.SimpleCommand movePropertyUpCommand;
        private UtilsWpf.SimpleCommand movePropertyDownCommand;
        private UtilsWpf.SimpleCommand createChangeCommand;
        private readonly UtilsWpf.SimpleCommand removePropertyCommand;
        private bool displayInheritedProperties;
    }

}
