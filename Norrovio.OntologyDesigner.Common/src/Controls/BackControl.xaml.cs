/*
 * Code-behind for a user control that exposes a bindable BackCommand dependency property, null by
 * default, which the hosting view can bind to an ICommand; the command is only stored and read
 * here, never run.
 */
using System.Windows.Input;
namespace Norrovio.OntologyDesigner.Common.Controls
{
    public partial class BackControl
    {
        public static readonly System.Windows.DependencyProperty BackCommandProperty = System.Windows.DependencyProperty.Register("BackCommand", typeof(ICommand), typeof(BackControl), new System.Windows.PropertyMetadata(null));
        
        public BackControl()
        {
            InitializeComponent();
        }

        public ICommand BackCommand
        {
            get
            {
                return (ICommand)GetValue(BackCommandProperty);
            }
            set
            {
                SetValue(BackCommandProperty, value);
            }
        }
    }
}
