using System;
using System.Linq;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Windows
{
    /// <summary>
    /// Interaktionslogik für ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {
        #region Dependency properties

        /// <summary>
        /// Shows "In progress..." until a caller sets Task.
        /// </summary>
        public static readonly DependencyProperty TaskProperty = DependencyProperty.Register("Task", typeof(string), typeof(ProgressWindow), new PropertyMetadata("In progress..."));

        /// <summary>
        /// Starts at 0.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(int), typeof(ProgressWindow), new PropertyMetadata(0));
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProgressWindow()
        {
            InitializeComponent();
            // Makes the window its own DataContext so the XAML binds to Task and Progress
            // directly. Since both are dependency properties, changes made after the window is
            // shown update the display.
            this.DataContext = this;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Task to perform.
        /// </summary>
        public string Task
        {
            get { return (string)GetValue(TaskProperty); }
            set { SetValue(TaskProperty, value); }
        }

        /// <summary>
        /// Progress of task ranging from 0-100.
        /// </summary>
        public int Progress
        {
            get { return (int)GetValue(ProgressProperty); }
            // The value is stored as given; nothing here limits it to the 0-100 range.
            set { SetValue(ProgressProperty, value); }
        }

        #endregion
    }
}
