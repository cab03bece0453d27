/*
 * Hosts the language list editor for a Globalization object. It builds one
 * GlobalizationEditorViewModel in its constructor, keeps it for its lifetime and pushes IsReadOnly
 * and Globalization changes into it. The control also serves as the view model's
 * IGlobalizationEditorAccess, so the view model can ask for confirmation without calling
 * MessageBox itself.
 */
using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    /// <summary>
    /// Interaction logic for GlobalizationEditor.xaml
    /// </summary>
    public partial class GlobalizationEditor : UserControl, IGlobalizationEditorAccess
    {
        #region Class members

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool),
            typeof(GlobalizationEditor), new PropertyMetadata(false, IsReadOnlyPropertyChanged));

        public static readonly DependencyProperty GlobalizationProperty =
            DependencyProperty.Register("Globalization", typeof(Globalization),
            typeof(GlobalizationEditor), new PropertyMetadata(null, GlobalizationPropertyChanged));

        #endregion

        #region Members

        private GlobalizationEditorViewModel model;

        #endregion

        #region Constructor

        public GlobalizationEditor()
            : base()
        {
            // Created before InitializeComponent, so bindings to Model find it while the XAML
            // loads. Passing this gives the model its confirmation dialog.
            model = new GlobalizationEditorViewModel(this);

            InitializeComponent();
        }

        #endregion

        #region Properties (public)

        public GlobalizationEditorViewModel Model { get { return model; } }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void IsReadOnlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GlobalizationEditor)
                (d as GlobalizationEditor).IsReadOnlyChanged();
        }

        /// <summary>
        /// Copies the flag into the model, whose setter re-queries both commands and re-raises the
        /// derived properties.
        /// </summary>
        private void IsReadOnlyChanged()
        {
            if (Model != null)
                Model.IsReadOnly = IsReadOnly;
        }

        public Globalization Globalization
        {
            get { return (Globalization)GetValue(GlobalizationProperty); }
            set { SetValue(GlobalizationProperty, value); }
        }

        private static void GlobalizationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GlobalizationEditor)
                (d as GlobalizationEditor).GlobalizationChanged();
        }

        /// <summary>
        /// A null Globalization is passed on as null, and the view model's setter ignores null, so
        /// the previous proxy stays in the model.
        /// </summary>
        private void GlobalizationChanged()
        {
            // Each non-null value is wrapped in a new GlobalizationProxy.
            Model.Globalization = (Globalization != null) ? new Editors.Proxies.GlobalizationProxy(Globalization) : null;
        }

        #endregion

        #region IGlobalizationEditorAccess implementation

        /// <summary>
        /// An explicit implementation, so the dialog call is reachable only through the interface
        /// the view model holds.
        /// </summary>
        MessageBoxResult IGlobalizationEditorAccess.Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }

        #endregion

    }
}
