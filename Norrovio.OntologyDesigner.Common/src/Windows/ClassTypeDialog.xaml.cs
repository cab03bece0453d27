using System.Windows;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Wpf;
using Norrovio.Utils.Helpers;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using Norrovio.OntologyDesigner.Common.VSTheme;

namespace Norrovio.OntologyDesigner.Common.Windows
{
	/// <summary>
	/// Interaction logic for ClassTypeDialog.xaml. Modal dialog, that allows the
	/// user to pick a class type.
	/// </summary>
	
	public partial class ClassTypeDialog : BaseDialogWindow
	{
        private ClassTypeDialogViewModel model;

        #region Constructors

        /// <summary>
		/// Constructor.
		/// </summary>
        public ClassTypeDialog()
        {
            // InitializeComponent runs before the view model exists, so XAML bindings only resolve
            // once DataContext is set below.
            InitializeComponent();
            
            model = new ClassTypeDialogViewModel(this);
            DataContext = model;
        }

		#endregion

		#region Properties

		/// <summary>
        /// The class type chosen by the user.
		/// </summary>
        public ContentClassTypes ClassType
		{
			// Read only after the dialog was confirmed. OK is enabled only with a selection, and
			// Data is read straight from it.
			get { return model.SelectedClassType.Data; }
		}

		/// <summary>
		/// The name of the class chosen by the user.
		/// </summary>
		public string ClassName
		{
			get { return model.Name; }
		}
        
		#endregion

        #region Event handlers

        /// <summary>
        /// Goes through the same CanExecute gate as the OK button, so a double-click with nothing
        /// selected does nothing.
        /// </summary>
        void ListDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (model.OkCommand.CanExecute(null))
                model.OkCommand.Execute(null);
        }

        #endregion
    }
}
