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
	/// Modal dialog that does well, exactly what you'd expect. :)
	/// </summary>
    public partial class PropertyBaseClassTypesDialog : BaseDialogWindow
    {
        /// <summary>
        /// Created in the constructor after InitializeComponent, so XAML bindings resolve once
        /// DataContext is set.
        /// </summary>
        private PropertyBaseClassTypesDialogViewModel model;

        #region Constructors
        
		/// <summary>
        /// Constructor.
        /// </summary>
        public PropertyBaseClassTypesDialog()
        {
            InitializeComponent();
            model = new PropertyBaseClassTypesDialogViewModel(this);
            DataContext = model;
        }

		#endregion

		#region Properties

		/// <summary>
        /// The base class type chosen by the user.
		/// </summary>
        public PropertyBaseClassTypes BaseClassType
		{
            // Read only after confirmation. OK requires a selection, and Data is taken straight
            // from it.
            get { return model.SelectedBaseClassType.Data; }
		}

		/// <summary>
		/// The property name chosen by the user.
		/// </summary>
		public string PropertyName
		{
			// Returns the name field, which starts as "NewProperty" unless edited.
			get { return model.PropertyName; }
		}

		#endregion

        #region Event handlers

        /// <summary>
        /// Uses the same CanExecute gate as OK, so a double-click without a selection does nothing.
        /// </summary>
        void ListDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (model.OkCommand.CanExecute(null))
                model.OkCommand.Execute(null);
        }

        #endregion
    }
}
