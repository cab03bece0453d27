/*
 * Hosts a list editor for a ClassReferenceCollectionProxy. Three dependency properties, Data,
 * IsReadOnly and OpenItemCommand, feed a ClassReferenceCollectionEditorViewModel, which the XAML
 * reaches through the Model property. Setting Data builds a fresh view model and copies the
 * current IsReadOnly and OpenItemCommand into it; later changes to those two are pushed into the
 * existing model. Because Model is a plain property, the control raises PropertyChanged itself so
 * bindings pick up the new view model. A double click in the list runs the model's open request.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    /// <summary>
    /// Interaction logic for ClassReferenceCollectionEditor.xaml
    /// </summary>
    public partial class ClassReferenceCollectionEditor : UserControl, INotifyPropertyChanged
    {
        #region Class members

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(ClassReferenceCollectionProxy),
            typeof(ClassReferenceCollectionEditor), new PropertyMetadata(null, DataPropertyChanged));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool),
            typeof(ClassReferenceCollectionEditor), new PropertyMetadata(false, IsReadOnlyPropertyChanged));

        public static readonly DependencyProperty OpenItemCommandProperty =
            DependencyProperty.Register("OpenItemCommand", typeof(ICommand),
            typeof(ClassReferenceCollectionEditor), new PropertyMetadata(null, OpenItemCommandPropertyChanged));

        /// <summary>
        /// Null until Data is set to a non-null value. Every member that uses it checks for null
        /// first.
        /// </summary>
        private ClassReferenceCollectionEditorViewModel model;

        #endregion

        #region Constructor

        public ClassReferenceCollectionEditor()
        {
            model = null;

            InitializeComponent();
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties (public)

        /// <summary>
        /// Gets or sets Data
        /// </summary>
        public ClassReferenceCollectionProxy Data
        {
            get { return (ClassReferenceCollectionProxy)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        private static void DataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClassReferenceCollectionEditor)
                (d as ClassReferenceCollectionEditor).DataChanged();
        }

        /// <summary>
        /// Discards any previous model instead of updating it, so the old model's selection state
        /// is lost whenever Data changes. Copying IsReadOnly and OpenItemCommand here matters
        /// because their change callbacks fire only on later changes. Without the copy, a new model
        /// would start with defaults even when the control already holds other values.
        /// </summary>
        private void DataChanged()
        {
            if (Data != null)
            {
                model = new ClassReferenceCollectionEditorViewModel(Data);
                model.IsReadOnly = IsReadOnly;
                model.OpenItemCommand = OpenItemCommand;
            }
            else
                model = null;

            // Raised on both branches, so bindings also drop a stale model when Data becomes null.
            OnPropertyChanged("Model");
        }

        /// <summary>
        /// Gets or sets IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static void IsReadOnlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClassReferenceCollectionEditor)
                (d as ClassReferenceCollectionEditor).IsReadOnlyChanged();
        }

        /// <summary>
        /// A change that arrives before Data is set is not lost, because DataChanged reads the
        /// current IsReadOnly when it builds the model.
        /// </summary>
        private void IsReadOnlyChanged()
        {
            if (Model != null)
                Model.IsReadOnly = IsReadOnly;
        }

        /// <summary>
        /// Gets or sets OpenItemCommand
        /// </summary>
        public System.Windows.Input.ICommand OpenItemCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(OpenItemCommandProperty); }
            set { SetValue(OpenItemCommandProperty, value); }
        }

        private static void OpenItemCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClassReferenceCollectionEditor)
                (d as ClassReferenceCollectionEditor).OpenItemCommandChanged();
        }

        private void OpenItemCommandChanged()
        {
            if (model != null)
                model.OpenItemCommand = OpenItemCommand;
        }

        public ClassReferenceCollectionEditorViewModel Model { get { return model; } }

        #endregion

        #region Methods (private) 

        /// <summary>
        /// Goes through RequestOpenItem, so a double click does nothing while no reference is
        /// selected.
        /// </summary>
        private void HandleListDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Model != null && Model.RequestOpenItem.CanExecute(null))
                Model.RequestOpenItem.Execute(null);
        }

        #endregion

        #region NotifyPropertyChanged impl.

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
