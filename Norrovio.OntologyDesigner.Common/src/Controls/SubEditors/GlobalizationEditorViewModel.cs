/*
 * Keeps the state behind the language list: the wrapped GlobalizationProxy, the selected LangProxy
 * and a read-only flag. The add and remove commands test those three, so each setter re-notifies
 * the affected commands and the derived EditControlsEnabled and ReadOnlyCollapse properties.
 * Removing first asks the user through the IGlobalizationEditorAccess given at construction, which
 * keeps dialogs out of this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    public class GlobalizationEditorViewModel : INotifyPropertyChanged
    {
        #region Class members

        private GlobalizationProxy globalization;

        private IGlobalizationEditorAccess access;

        private LangProxy selectedLang;

        private bool isReadOnly;

        private SimpleCommand addLangCommand;
        private SimpleCommand removeLangCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// access must not be null. It is used only when removing a language.
        /// </summary>
        public GlobalizationEditorViewModel(IGlobalizationEditorAccess access)
            : base()
        {
            ObjectHelper.CheckNotNull(access, "access");
            this.access = access;

            // Adding needs a globalization and write access, and removing also needs a selected
            // language.
            addLangCommand = new SimpleCommand(
                obj => DoAddLang(),
                obj => ((globalization != null) && (!IsReadOnly))
                );

            removeLangCommand = new SimpleCommand(
                obj => DoRemoveLang(),
                obj => ((globalization != null) && (SelectedLang != null) && (!IsReadOnly)));

            selectedLang = null;
            isReadOnly = false;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods (private)

        private void DoAddLang()
        {
            if (globalization == null)
                throw new InvalidOperationException("Cannot add lang, when globalization is not set!");

            LangProxy lang = new LangProxy();
            globalization.Add(lang);

            // The new language is selected at once, which turns on the edit controls for it when
            // editing is allowed.
            SelectedLang = lang;
        }

        private void DoRemoveLang()
        {
            if (globalization == null)
                throw new InvalidOperationException("Cannot add lang, when globalization is not set!");

            if (SelectedLang == null)
                throw new InvalidOperationException("Cannot remove language - none selected!");

            // Only a Yes answer removes the language. Any other result leaves the collection and
            // the selection unchanged.
            if (access.Show(
                StringHelper.FillWith("Are you sure you want to delete language {0}?", SelectedLang.Name),
                "Ontology Designer",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                globalization.Remove(SelectedLang);
                // Clearing the selection after removal turns the remove command and the edit
                // controls off again.
                SelectedLang = null;
            }
        }

        #endregion

        #region NotifyPropertyChanged impl.

        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Properties (public)

        public GlobalizationProxy Globalization
        {
            get { return globalization; }
            set
            {
                // Null is ignored, so once a proxy is set it can be replaced but not cleared
                // through this property.
                if (value != null)
                {
                    globalization = value;
                    OnPropertyChanged("Globalization");
                    addLangCommand.NotifyCanExecuteChanged();
                    removeLangCommand.NotifyCanExecuteChanged();
                    // EditControlsEnabled reads globalization, so it is raised here as well as in
                    // the other setters.
                    OnPropertyChanged("EditControlsEnabled");
                }
            }
        }

        public LangProxy SelectedLang
        {
            get { return selectedLang; }
            set
            {
                selectedLang = value;
                OnPropertyChanged("SelectedLang");
                // The selection does not affect the add command, so only the remove command is
                // re-queried.
                removeLangCommand.NotifyCanExecuteChanged();
                OnPropertyChanged("EditControlsEnabled");
            }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
                OnPropertyChanged("EditControlsEnabled");
                OnPropertyChanged("ReadOnlyCollapse");
                addLangCommand.NotifyCanExecuteChanged();
                removeLangCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// True only with a globalization, a selected language and write access. For example,
        /// selecting a language while read-only still gives false.
        /// </summary>
        public bool EditControlsEnabled
        {
            get { return ((globalization != null) && (SelectedLang != null) && (!IsReadOnly)); }
        }

        /// <summary>
        /// Collapsed rather than Hidden, so controls bound to it leave no gap while editing is off.
        /// </summary>
        public Visibility ReadOnlyCollapse
        {
            get { return (isReadOnly) ? (Visibility.Collapsed) : (Visibility.Visible); }
        }

        public ICommand AddLangCommand
        {
            get { return addLangCommand; }
        }

        public ICommand RemoveLangCommand
        {
            get { return removeLangCommand; }
        }

        #endregion
    }
}
