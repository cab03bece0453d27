/*
 * Lets a globalization sub-editor show a message box. The caption, button and icon are optional
 * and default to the OK button and the Asterisk icon.
 */
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
	public interface IGlobalizationEditorAccess
	{
		MessageBoxResult Show(string messageBoxText, string caption = "Ontology Designer", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk);
	}
}
