using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Wpf;
using System.Runtime.CompilerServices;
using Norrovio.OntologyDesigner.Common.VSTheme;
using System.Collections.ObjectModel;

namespace Norrovio.OntologyDesigner.Common.Windows
{
	/// <summary>
	/// Base class for dialog windows, in that it imports the theme into the resource dictionary.
	/// This class assumes that it is used as a base for a dialog window, and will set the DialogResult
	/// i accordance.
	/// </summary>
    public class BaseDialogWindow : Window, IDialogWindowAccess
    {
        #region Methods

		/// <summary>
		/// This function is called by <see cref="ThemeColorChanged"/> when the theme is loaded
		/// to allow subclasses to override the resource dictionary if they want to.
		/// </summary>
		/// <param name="dictionary">The dictionary of merged resource dictionaries for this dialog.</param>
        protected virtual void LoadAdditionalResources(Collection<ResourceDictionary> dictionary)
        {
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog. WPF throws
        /// InvalidOperationException if the window was not shown modally.
        /// </summary>
        void IDialogWindowAccess.ConfirmDialog()
        {
            this.DialogResult = true;
        }

        void IDialogWindowAccess.CancelDialog()
        {
            this.DialogResult = false;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Subclasses are expected to be shown with ShowDialog, since confirm and cancel go through
        /// DialogResult.
        /// </summary>
        public BaseDialogWindow()
        {
            //Bind the ThemeColorProperty to the VsColors.WindowKey property (which reads from the VS
            //resource container)
            this.SetResourceReference(ThemeColorProperty, VsColors.WindowKey);
            
            // Gives keyboard focus to the first focusable control so the dialog is usable without
            // the mouse.
            Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Dictionaries load only from the change callback, so they appear once the resource value
        /// differs from the White default.
        /// </summary>
        private static readonly DependencyProperty ThemeColorProperty = DependencyProperty.Register(
                "ThemeColor", typeof(Color), typeof(BaseDialogWindow), new PropertyMetadata(Colors.White, ThemeColorPropertyChanged));

        private static void ThemeColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        	var window = d as BaseDialogWindow;
            if (window != null)
                window.ThemeColorChanged();
        }

        /// <summary>
        /// Sets the correct resource dictionary, based on the background color.
        /// </summary>
        private void ThemeColorChanged()
        {
        	// Integer mean of the channels. For example, (240 + 240 + 240) / 3 = 240 picks Bright,
        	// while (45 + 45 + 48) / 3 = 46 picks Dark; 128 is the cut-off.
        	var average = (ThemeColor.R + ThemeColor.G + ThemeColor.B)/3;
            var rd = Resources.MergedDictionaries;

            // Cleared first so repeated theme changes replace the set instead of stacking
            // duplicates.
            rd.Clear();

            if (average >= 128) 
				rd.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Bright.xaml") });
            else
				rd.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Dark.xaml") });

            rd.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/VSTheme/VSStyles.xaml") });
            rd.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Norrovio.OntologyDesigner.Common;component/Images/Icons.xaml") });

            // Called last because later merged dictionaries win on duplicate keys, so subclass
            // resources override the shared ones.
            LoadAdditionalResources(rd);
        }

        private Color ThemeColor
        {
            get { return (Color)GetValue(ThemeColorProperty); }
            set { SetValue(ThemeColorProperty, value); }
        }
    	
		#endregion
    }
}
