/*
 * Code-behind for the property editor view; it reports that it is editing an item only when its
 * NativePropertyEditorViewModel wraps that same object.
 */
using System.Web;
using System.Windows;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors {
    /// <summary>
    /// Логика взаимодействия для NativePropertyEditor.xaml
    /// </summary>
    public partial class NativePropertyEditor: BaseEditor {
        
        /// <summary>
        /// Null when the DataContext is missing or of another type.
        /// </summary>
        private NativePropertyEditorViewModel Model {
            get { return DataContext as NativePropertyEditorViewModel; }
        }
        

        public NativePropertyEditor() {
            InitializeComponent();
        }
        

        /// <summary>
        /// Reference comparison: false when there is no matching model or the item is a different
        /// object.
        /// </summary>
        public override bool IsEditing(object item) {
            return Model != null && Model.EditedObject == item;
        }
    }
}
