/*
 * A code-behind shell whose only state is the Data dependency property, which holds a
 * DataValuesProxy for the XAML to bind to.
 */
using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    /// <summary>
    /// Interaction logic for DataValuesEditor.xaml
    /// </summary>
    public partial class DataValuesEditor : UserControl
    {
        #region Class members

        /// <summary>
        /// Registered under the name "Data" to match the Data wrapper, even though the field is
        /// called DataValuesProperty. XAML and bindings use the registered name.
        /// </summary>
        public static readonly DependencyProperty DataValuesProperty =
            DependencyProperty.Register("Data", typeof(DataValuesProxy),
            typeof(DataValuesEditor), new PropertyMetadata(null));

        #endregion

        #region Constructor

        public DataValuesEditor()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        public DataValuesProxy Data
        {
            get { return (DataValuesProxy)GetValue(DataValuesProperty); }
            set { SetValue(DataValuesProperty, value); }
        }

        #endregion
    }
}
