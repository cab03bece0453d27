/*
 * Shared base for editor view models, each of which keeps the dispatcher it was built with and
 * routes all navigation through it. The constructor builds the open-item and back commands once,
 * and they forward to private handlers. History is read from the dispatcher on every access rather
 * than stored here. Subclasses supply EditedObject and raise change notifications through
 * OnPropertyChanged. They may also override the removal hooks and the state saving, whose defaults
 * do nothing.
 */
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Wpf;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Common.Data;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public abstract class BaseViewModel: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected readonly IEditorDispatcher editorDispatcher;

        public ICommand OpenItemCommand { get; private set; }
        public IEnumerable<HistoryEntry> History
        {
            get
            {
                return editorDispatcher.History;
            }
        }
        public ICommand BackCommand { get; private set; }

        public abstract BaseObject EditedObject { get; }

        /// <summary>
        /// Unwraps an info entry into the ontology object it describes and opens that object; the
        /// first matching type wins. An entry whose object is null, a null argument or any other
        /// type is ignored without error.
        /// </summary>
        private void DoOpenItem(object obj)
        {
            if (obj is ContentClassInfo && (obj as ContentClassInfo).ContentClass != null)
            {
                editorDispatcher.OpenItem((obj as ContentClassInfo).ContentClass);
            }
            else if (obj is RelationInfo && (obj as RelationInfo).Relation != null)
            {
                editorDispatcher.OpenItem((obj as RelationInfo).Relation);
            }
            else if (obj is PropertyInfo && (obj as PropertyInfo).Property != null)
            {
                editorDispatcher.OpenItem((obj as PropertyInfo).Property);
            }
            else if (obj is PropertyClassInfo && (obj as PropertyClassInfo).PropertyClass != null)
            {
                editorDispatcher.OpenItem((obj as PropertyClassInfo).PropertyClass);
            }
            else if (obj is EnumerationInfo && (obj as EnumerationInfo).Enumeration != null)
            {
                editorDispatcher.OpenItem((obj as EnumerationInfo).Enumeration);
            }
        }

        private void DoBack()
        {
            editorDispatcher.HistoryBack();
        }

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public BaseViewModel(IEditorDispatcher dispatcher)
        {
            ObjectHelper.CheckNotNull(dispatcher, "dispatcher");

            editorDispatcher = dispatcher;

            // OpenItemCommand treats its command parameter as the entry to open, while BackCommand
            // ignores its parameter.
            OpenItemCommand = new SimpleCommand(obj =>
            {
                DoOpenItem(obj);
            });

            BackCommand = new SimpleCommand(obj =>
            {
                DoBack();
            });
        }

        public void RequestOpenItem(BaseObject obj)
        {
            editorDispatcher.OpenItem(obj);
        }

        /// <summary>
        /// Both removal hooks are no-ops here; subclasses override them to react to an object being
        /// removed.
        /// </summary>
        public virtual void NotifyRemovingItem(BaseObject obj)
        {
        }

        public virtual void NotifyRemovedItem(BaseObject obj)
        {
        }

        /// <summary>
        /// The default saves nothing and returns null, and the default RestoreState ignores
        /// whatever it is given.
        /// </summary>
        public virtual object StoreState()
        {
            return null;
        }

        public virtual void RestoreState(object state)
        {
        }
    }
}
