/*
 * A WPF editor view and its view model for a single ontology Property. The view gets its model
 * from DataContext and uses it only to answer IsEditing. The view model wraps the property,
 * exposes its fields for binding, and writes each change straight back into the property. Two
 * settings proxies and a data-values proxy mirror parts of the property and are refreshed when its
 * property class or code name changes. Lookup lists of content classes, relations, properties and
 * enumerations are built once in the constructor and shared by both settings proxies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Controls.Containers;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
  /// <summary>
  /// Interaction logic for PropertyEditor.xaml
  /// </summary>
  public partial class PropertyEditor : BaseEditor
  {
    private PropertyEditorViewModel Model
    {
      get { return DataContext as PropertyEditorViewModel; }
    }

    public PropertyEditor() 
    {
      InitializeComponent();
    }

    /// <summary>
    /// True only when a PropertyEditorViewModel is bound and it edits this exact instance
    /// (reference comparison); a null or differently typed DataContext yields false.
    /// </summary>
    public override bool IsEditing(object item)
    {
      return (Model != null && Model.EditedObject == item);
    }
  }

  public class PropertyEditorViewModel : BaseViewModel
  {
    private Property property;
    private IEnumerable<PropertyClassInfo> availablePropertyClasses;

    private SettingsProxy settingsProxy;
    private SettingsProxy runtimeSettingsProxy;
    private DataValuesProxy dataValuesProxy;

    /// <summary>
    /// Either provider may be null, in which case the matching proxy is given an empty setting
    /// list.
    /// </summary>
    private PropertySettingsProvider settingsProvider, runtimeSettingsProvider;

    /// <summary>
    /// Backs the ReturnToClass command; a property with no owning class makes the command throw
    /// rather than do nothing.
    /// </summary>
    private void DoReturnToClass()
    {
      ContentClass cclass = GetContentClass();
      if (cclass != null)
        editorDispatcher.OpenItem(cclass);
      else
        throw new InvalidOperationException("Internal error: edited property is not attached to any class!");
    }
    /// <summary>
    /// Returns the owner only when the property sits in a typed property collection whose parent is
    /// a ContentClass; any break in that chain, including a null property, yields null.
    /// </summary>
    private ContentClass GetContentClass()
    {
      if (property != null && property.ParentCollection != null && property.ParentCollection is BaseTypedItemCollection<Property> &&
        property.ParentCollection.Parent != null && property.ParentCollection.Parent is ContentClass)
      {
        return (ContentClass)property.ParentCollection.Parent;
      }
      else
      {
        return null;
      }
    }
    /// <summary>
    /// Reloads the setting infos for the newly chosen class in both proxies, then hands the class
    /// to the data-values proxy; it reads PropertyClassGuid.Value.Guid.Value, so a class GUID must
    /// be set.
    /// </summary>
    private void PropertyClassTypeChanged()
    {
      settingsProxy.AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos(property.PropertyClassGuid.Value.Guid.Value);
      runtimeSettingsProxy.AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos(property.PropertyClassGuid.Value.Guid.Value);
      dataValuesProxy.PropertyClass = property.PropertyClassGuid.Value;
    }

    private void PropertyCodeNameChanged()
    {
      dataValuesProxy.PropertyName = property.CodeName.Value;
    }

    /// <summary>
    /// The order matters: the property is stored first because the providers, lookup lists and
    /// proxies below all read from it.
    /// </summary>
    public PropertyEditorViewModel(object newProperty, IEditorDispatcher dispatcher) : base(dispatcher)
    {
      ObjectHelper.CheckNotNull(newProperty, "newProperty");

      if (! (newProperty is Property))
        throw new ArgumentException("newProperty");
      
      property = newProperty as Property;

      // Sorted once with PropertyClassInfo.Comparer; the PropertyClassGuid getter searches this
      // list.
      availablePropertyClasses = dispatcher.GetPropertyClasses().Select(p => new PropertyClassInfo(p)).OrderBy(p => p, PropertyClassInfo.Comparer).ToList();

      settingsProvider = editorDispatcher.GetSettingsRepository().PropertySettingsProvider;
      runtimeSettingsProvider = editorDispatcher.GetSettingsRepository().PropertyRuntimeSettingsProvider;

      // Each list starts with an entry wrapping null so a selector can offer "none"; Union also
      // drops entries that compare equal before sorting.
      List<ContentClassInfo> classes = new ContentClassInfo[] { new ContentClassInfo(null) }.Union(
        editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c))).OrderBy(c => c, ContentClassInfo.Comparer).ToList();
      List<RelationInfo> relations = new RelationInfo[] { new RelationInfo(null) }.Union(
        editorDispatcher.GetRelations().Select(r => new RelationInfo(r))).OrderBy(r => r, RelationInfo.Comparer).ToList();
      List<PropertyInfo> properties = new PropertyInfo[] { new PropertyInfo(null) }.Union(
        editorDispatcher.GetProperties().Select(p => new PropertyInfo(p))).OrderBy(p => p, PropertyInfo.Comparer).ToList();
      List<EnumerationInfo> enumerations = new EnumerationInfo[] { new EnumerationInfo(null) }.Union(
        editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e))).OrderBy(e => e, EnumerationInfo.Comparer).ToList();

      settingsProxy = new PropertySettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository())
      {
        Settings = property.Settings,
        AvailableSettings = settingsProvider == null ? new List<BaseSettingInfo>() : settingsProvider.GetInfos(property.PropertyClassGuid.Value.Guid.Value)
      };

      runtimeSettingsProxy = new PropertyRuntimeSettingsProxy(classes, relations, properties, enumerations, editorDispatcher.GetSettingsRepository())
      {
        Settings = property.RuntimeSettings,
        AvailableSettings = runtimeSettingsProvider == null ? new List<BaseSettingInfo>() : runtimeSettingsProvider.GetInfos(property.PropertyClassGuid.Value.Guid.Value)
      };

      // prepare datavalues proxy
      List<PropertyClass> availableClasses = editorDispatcher.GetPropertyClasses().Where(pc => (pc.Metadata as DefinitionMetadata).IsNative).ToList();
      // Only property classes whose DefinitionMetadata has IsNative set are offered to the
      // data-values proxy.
      dataValuesProxy = new DataValuesProxy(availableClasses, property.DataValues, property.CodeName.Value, property.PropertyClassGuid.Value);

      ReturnToClass = new SimpleCommand(obj => DoReturnToClass());

    }

    public string CodeName
    {
      get { return property.CodeName.Value; }
      set
      {
        // The tree is notified so the node label follows the new name, and the data-values proxy
        // then receives the same name.
        property.CodeName.Value = value;
        OnPropertyChanged("CodeName");
        editorDispatcher.NotifyTreeStructureItemChanged(property);
        PropertyCodeNameChanged();
      }
    }

    public string ClassName
    {
      get
      {
        ContentClass cclass = GetContentClass();
        // Null when the property is not attached to a content class.
        return cclass != null ? cclass.ClassName.Value : null;
      }
    }

    public bool LoadByDefault
    {
      get { return property.LoadByDefault.Value; }
      set 
      { 
        property.LoadByDefault.Value = value;
        OnPropertyChanged("LoadByDefault");
      }
    }

    public Globalization Globalization { get { return property.Globalization; } }

    public ICommand ReturnToClass { get; private set; }

    public IEnumerable<PropertyClassInfo> AvailablePropertyClasses { get { return availablePropertyClasses; } }

    public PropertyClassInfo PropertyClassGuid
    {
      get
      {
        // Yields null when the property's current class is not in the list built in the
        // constructor.
        return availablePropertyClasses.Where(ci => ci.PropertyClass == property.PropertyClassGuid.Value).FirstOrDefault();
      }
      set
      {
        // The value must not be null; after storing its class, both settings lists and the
        // data-values proxy are refreshed for it.
        property.PropertyClassGuid.Value = value.PropertyClass;
        OnPropertyChanged("PropertyClassGuid");
        // update settingsProxy [AvailableSettings]
        PropertyClassTypeChanged();
      }
    }

    public SettingsProxy Settings { get { return settingsProxy; } }
    public SettingsProxy RuntimeSettings { get { return runtimeSettingsProxy; } }
    /// <summary>
    /// Shows the runtime settings section only when the runtime proxy enumerates at least one item.
    /// </summary>
    public bool RuntimeSettingsVisible { get { return runtimeSettingsProxy != null && runtimeSettingsProxy.Any(); } }

    public DataValuesProxy DataValues { get { return dataValuesProxy; } }

    public string Icon { get { return ImageUtils.GeneratePropertyIconKey(property); } }

    public string Guid { get { return property.Guid.Value.ToString(); } }

    /// <summary>
    /// IsEditing compares against this reference.
    /// </summary>
    public override BaseObject EditedObject { get { return property; } }
  }
}
