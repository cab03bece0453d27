using System.Windows;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors {

	/// <summary>
	/// Enables editing of a collection of <see cref="SettingProxy">settings</see>.
	/// </summary>
	public partial class SettingsEditor : System.Windows.Controls.UserControl {
		public SettingsEditor() {
			InitializeComponent();
		}

		/// <summary>
		/// Identifies the <see cref="Settings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SettingsProperty =
			DependencyProperty.Register("Settings", typeof(SettingsProxy), typeof(SettingsEditor), new PropertyMetadata((PropertyChangedCallback)null));

		/// <summary>
		/// Identifies the <see cref="OpenItemCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OpenItemCommandProperty =
			DependencyProperty.Register("OpenItemCommand", typeof(ICommand), typeof(SettingsEditor), new PropertyMetadata((PropertyChangedCallback)null));

		/// <summary>
		/// Gets or sets the edited setting collection.
		/// </summary>
		public SettingsProxy Settings {
			// Neither dependency property has a change callback: this control builds no view
			// model, so a new value needs no rebuilding here.
			get { return (SettingsProxy)GetValue(SettingsProperty); }
			set { SetValue(SettingsProperty, value); }
		}

		/// <summary>
		/// Gets or sets the command used for navigating to other items.
		/// </summary>
		public ICommand OpenItemCommand {
			// This class only holds the command; it never invokes it itself.
			get { return (ICommand)GetValue(OpenItemCommandProperty); }
			set { SetValue(OpenItemCommandProperty, value); }
		}
	}
}
