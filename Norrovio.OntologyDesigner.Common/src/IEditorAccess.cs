/*
 * Provides the UI services that editors use: message boxes, dialogs that gather the data for a new
 * class, property class, property or script, an undo dialog over history entries, the output pane,
 * the about box and a progress window. The progress window is shown, then updated with a task name
 * and a progress value, then hidden.
 */
using System.Collections.Generic;
using System.Windows;
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;

namespace Norrovio.OntologyDesigner.Common
{
	public interface IEditorAccess
	{
		MessageBoxResult Show(string messageBoxText, string caption = "Ontology Designer", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Asterisk);
		NewClassData NewContentClass();
		NewPropertyClassData NewPropertyClass();
		NewPropertyData NewProperty(IEditorDispatcher dispatcher);
		NewScriptData NewScript();
		HistoryUndoData ShowUndo(IEnumerable<HistoryEntryProxy> entries);
		void ClearOutput();
		void OutputString(string message);
		void ShowOutput();
		void ShowAbout();
		void ShowProgressWindow();
		void SetProgress(string task, int progress);
		void HideProgressWindow();
	}
}
