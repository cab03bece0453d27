/*
 * Keeps an integer LCID dependency property in sync both ways with a CultureComboBoxViewModel that
 * serves as the control's DataContext. Setting LCID from outside pushes the value into the model,
 * which selects the matching culture. The model's LCID notification then writes the value back.
 * The loop ends there because WPF raises no change callback when the new value equals the current
 * one.
 */
using Norrovio.OntologyDesigner.Common.Common;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls
{
    public partial class CultureComboBox : UserControl
    {
        /// <summary>
        /// The default of 44 never reaches the model at construction, because the callback fires
        /// only on an actual change, so the model starts with no selection until LCID is set.
        /// </summary>
        public static readonly DependencyProperty LCIDProperty = DependencyProperty.Register("LCID", typeof(int), typeof(CultureComboBox), new PropertyMetadata(44, LCIDPropertyChanged));

        private CultureComboBoxViewModel model;

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LCID")
            {
                LCID = model.LCID;
            }
        }

        public CultureComboBox()
        {
            model = new CultureComboBoxViewModel();
            model.PropertyChanged += HandlePropertyChanged;
            InitializeComponent();
            this.DataContext = model;
        }

        public int LCID
        {
            get
            {
                return (int)GetValue(LCIDProperty);
            }
            set
            {
                SetValue(LCIDProperty, value);
            }
        }

        private static void LCIDPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CultureComboBox) (d as CultureComboBox).LCIDChanged();
        }

        private void LCIDChanged()
        {
            model.LCID = LCID;
        }
    }
}
