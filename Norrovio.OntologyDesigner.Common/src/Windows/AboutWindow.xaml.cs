/*
 * Shows an about window that is its own DataContext, so its XAML binds directly to CloseCommand,
 * which closes the window when executed.
 */
using System.Windows;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    /// <summary>
    /// Interaktionslogik für AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {

        #region Constructors

        public AboutWindow()
        {
            InitializeComponent();
            this.DataContext = this;        

            // The lambda ignores the command parameter and only calls DoClose.
            this.CloseCommand = new SimpleCommand((obj) =>
                {
                    DoClose();
                }                
                );            
        }

        #endregion

        #region Methods

        private void DoClose()
        {
            Close();
        }

        #endregion

        #region Properties

        public SimpleCommand CloseCommand { get; private set; }

        #endregion
    }
}
