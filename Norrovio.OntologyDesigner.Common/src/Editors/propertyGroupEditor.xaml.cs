/*
 * A WPF view for editing a property group. Its constructor fills the type combo with every
 * PropertyGroupTypes value, in the order Enum.GetValues returns them. IsEditing answers from the
 * bound view model.
 */
using System;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Controls.Containers;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Editors
{
  /// <summary>
  /// Interaction logic for PropertyGroupEditor.xaml
  /// </summary>
  public partial class PropertyGroupEditor : BaseEditor
  {
    private PropertyGroupEditorViewModel Model
    {
      get { return DataContext as PropertyGroupEditorViewModel; }
    }

    public PropertyGroupEditor() 
    {
      InitializeComponent();

      // Fill type combo
      foreach (PropertyGroupTypes type in Enum.GetValues(typeof(PropertyGroupTypes)))
        cbType.Items.Add(type);
    }

    /// <summary>
    /// True only when a PropertyGroupEditorViewModel is bound and edits this exact instance; any
    /// other DataContext yields false.
    /// </summary>
    public override bool IsEditing(object item)
    {
      return (Model != null && Model.EditedObject == item);
    }
  }
}
