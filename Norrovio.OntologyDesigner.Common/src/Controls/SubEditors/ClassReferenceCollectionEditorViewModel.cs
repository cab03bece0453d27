/*
 * Keeps the editing state behind the class reference list: the wrapped collection, the class
 * picked from AvailableClasses, the reference selected in the list and a read-only flag. The add
 * and remove commands change the collection. Their CanExecute tests read the selections and the
 * flag, so every setter of those calls RefreshControlStates to let bound buttons re-query. The
 * open request wraps the selected reference's class in a ContentClassInfo and forwards it to
 * OpenItemCommand, which the hosting control supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;

namespace Norrovio.OntologyDesigner.Common.Controls.SubEditors
{
    public class ClassReferenceCollectionEditorViewModel : INotifyPropertyChanged
    {
        #region Class members

        private ClassReferenceCollectionProxy data;

        private ContentClassInfo selectedClass;
        private ClassReferenceProxy selectedReference;

        private bool isReadOnly;

        private SimpleCommand removeClassCommand;
        private SimpleCommand addClassCommand;
        private SimpleCommand requestOpenItemCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// data must not be null. The commands are built once here and read the selection fields
        /// each time they are queried.
        /// </summary>
        public ClassReferenceCollectionEditorViewModel(ClassReferenceCollectionProxy data)
            : base()
        {
            ObjectHelper.CheckNotNull(data, "data");

            this.data = data;

            // Adding needs a chosen class and write access, while opening needs only a selected
            // reference, so it stays usable in read-only mode.
            addClassCommand = new SimpleCommand(
                obj => DoAddClass(),
                obj => ((SelectedClass != null) && (!IsReadOnly))
                );

            removeClassCommand = new SimpleCommand(
                obj => DoRemoveClass(),
                obj => ((SelectedReference != null) && (!IsReadOnly))
                );

            requestOpenItemCommand = new SimpleCommand(
                obj => DoRequestOpenItem(),
                obj => (SelectedReference != null)
                );
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods (private)

        private void DoAddClass()
        {
            // The command's CanExecute normally rules this case out, so this guard only catches
            // direct calls.
            if (selectedClass == null)
                throw new InvalidOperationException("Internal error: DoAddClass called when selectedClass is null!");

            // Check - might be referenced already

            bool found = data.Any(c => c.ProxiedObject.ReferencedClass.Value == selectedClass.ContentClass);
            // A class that is already referenced is ignored without notice, so additions through
            // this path never duplicate a class.
            if (found)
                return;

            // The reference gets its class before it is wrapped in a proxy and added to the
            // collection.
            ContentClassReference reference = new ContentClassReference(false);
            reference.ReferencedClass.Value = selectedClass.ContentClass;
            data.Add(new ClassReferenceProxy(reference));
        }

        private void DoRemoveClass()
        {
            if (selectedReference == null)
                throw new InvalidOperationException("Internal error: DoRemoveClass called when selectedReference is null!");

            // SelectedReference still holds the removed item afterwards, because nothing here
            // clears it.
            data.Remove(selectedReference);
        }

        private void DoRequestOpenItem()
        {
            // Might be a new item
            ContentClassInfo class_info = new ContentClassInfo(((selectedReference != null) ? selectedReference.ProxiedObject.ReferencedClass.Value : null));
            // The target command receives the ContentClassInfo as its parameter. It is skipped
            // when it is unset or when its CanExecute rejects that parameter.
            if ((OpenItemCommand != null) && (OpenItemCommand.CanExecute(class_info)))
                OpenItemCommand.Execute(class_info);
        }

        /// <summary>
        /// Called by every setter that affects a CanExecute test. ClassListAvailable is raised here
        /// because it is derived from IsReadOnly.
        /// </summary>
        private void RefreshControlStates()
        {
            addClassCommand.NotifyCanExecuteChanged();
            removeClassCommand.NotifyCanExecuteChanged();
            requestOpenItemCommand.NotifyCanExecuteChanged();
            OnPropertyChanged("ClassListAvailable");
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

        public ClassReferenceCollectionProxy ContentClasses { get { return data; } }
        public IEnumerable<ContentClassInfo> AvailableClasses { get { return data.AvailableClasses; } }

        public ContentClassInfo SelectedClass
        {
            get { return selectedClass; }
            set
            {
                selectedClass = value;
                OnPropertyChanged("SelectedClass");
                RefreshControlStates();
            }
        }

        public ClassReferenceProxy SelectedReference
        {
            get { return selectedReference; }
            set
            {
                selectedReference = value;
                OnPropertyChanged("SelectedReference");
                RefreshControlStates();
            }
        }

        public ICommand AddClass { get { return addClassCommand; } }
        public ICommand RemoveClass { get { return removeClassCommand; } }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
                RefreshControlStates();
            }
        }

        /// <summary>
        /// Has no notification of its own beyond the one RefreshControlStates raises.
        /// </summary>
        public bool ClassListAvailable { get { return !IsReadOnly; } }

        /// <summary>
        /// Set by the hosting control. While it is null, the open request has no effect.
        /// </summary>
        public ICommand OpenItemCommand { get; set; }
        public ICommand RequestOpenItem { get { return requestOpenItemCommand; } }

        #endregion

    }
}
