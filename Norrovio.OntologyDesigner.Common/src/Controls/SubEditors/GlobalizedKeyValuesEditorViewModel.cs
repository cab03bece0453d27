/*
 * Keeps the state behind a list of globalized key/value entries: the wrapped collection and the
 * entry selected in it. Adding creates an empty GlobalizedKeyValueProxy, appends it and selects
 * it, and removing takes out the current selection. Both commands are built with only an execute
 * action, and this class has no read-only flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

using SO = Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    public class GlobalizedKeyValuesEditorViewModel : INotifyPropertyChanged
    {
        #region Class members

        private GlobalizedKeyValuesProxy data;
        private GlobalizedKeyValueProxy selectedKeyValue;

        #endregion

        #region Constructor

        public GlobalizedKeyValuesEditorViewModel(GlobalizedKeyValuesProxy data)
            : base()
        {
            // data must not be null. It is the same collection that KeyValues exposes, so bindings
            // edit it directly.
            ObjectHelper.CheckNotNull(data, "data");

            this.data = data;

            AddKeyCommand = new SimpleCommand(
                obj => DoAddKey());

            // selectedKeyValue is read when the command runs, not when it is built. With nothing
            // selected, the command does nothing.
            RemoveKeyCommand = new SimpleCommand(
                obj => { if (selectedKeyValue != null) DoRemoveKey(selectedKeyValue); });
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties (public)

        public ICommand AddKeyCommand { get; private set; }
        public ICommand RemoveKeyCommand { get; private set; }

        public GlobalizedKeyValuesProxy KeyValues
        {
            get { return data; }
        }

        /// <summary>
        /// Derived from the selection. The SelectedKeyValue setter raises its change together with
        /// its own.
        /// </summary>
        public bool KeyEditingAvailable { get { return (selectedKeyValue != null); } }

        public GlobalizedKeyValueProxy SelectedKeyValue 
        {
            get { return selectedKeyValue; }
            set
            {
                selectedKeyValue = value;
                OnPropertyChanged("SelectedKeyValue");
                OnPropertyChanged("KeyEditingAvailable");
            }
        }

        #endregion

        #region Methods (private)

        private void DoAddKey()
        {
            GlobalizedKeyValueProxy key_value = new GlobalizedKeyValueProxy();
            data.Add(key_value);
            // Selecting the new entry raises KeyEditingAvailable, so bindings to it see true for
            // the entry at once.
            SelectedKeyValue = key_value;
        }

        private void DoRemoveKey(GlobalizedKeyValueProxy key)
        {
            ObjectHelper.CheckNotNull(key, "key");
            // SelectedKeyValue still holds the removed entry afterwards, because nothing here
            // resets it.
            data.Remove(key);
        }

        #endregion

        #region NotifyPropertyChanged impl.

        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
