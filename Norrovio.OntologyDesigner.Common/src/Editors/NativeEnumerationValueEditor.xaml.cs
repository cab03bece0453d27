/*
 * Code-behind for the enumeration value editor view, whose DataContext is expected to hold a
 * NativeEnumerationValueEditorViewModel.
 */
using System.Web;
using System.Windows;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Логика взаимодействия для NativeEnumerationValueEditor.xaml
    /// </summary>
    public partial class NativeEnumerationValueEditor: BaseEditor {
        
        /// <summary>
        /// Yields null when the DataContext is unset or is another type.
        /// </summary>
        private NativeEnumerationValueEditorViewModel Model {
            get { return DataContext as NativeEnumerationValueEditorViewModel; }
        }


        public NativeEnumerationValueEditor() {
            InitializeComponent();
        }


        /// <summary>
        /// Compares references, so this editor only claims an item when it is the exact object its
        /// view model wraps; with no matching model it answers false.
        /// </summary>
        public override bool IsEditing(object item) {
            return Model != null && Model.EditedObject == item;
        }
    }
}
