/*
 * Base view model for an editor of one change. It takes the change and the changed item as plain
 * objects and checks that both are BaseValueItemContainer instances. Its delete command removes
 * the change through the shared dispatcher, then asks the dispatcher to open the changed item.
 */
using System;
using System.Windows.Input;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public abstract class BaseChangeViewModel: BaseViewModel
    {
        public ICommand DeleteChangeCommand { get; private set; }
        private BaseValueItemContainer change;
        private BaseValueItemContainer changedItem;

        private void DoDeleteChange()
        {
            editorDispatcher.DeleteChange(change);
            editorDispatcher.OpenItem(changedItem);
        }

        public BaseChangeViewModel(object change, object changedItem, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            // A null argument also fails the is test, so it throws ArgumentException too.
            if (!(change is BaseValueItemContainer))
            {
                throw new ArgumentException("change");
            }

            if (!(changedItem is BaseValueItemContainer))
            {
                throw new ArgumentException("changedItem");
            }

            this.change = change as BaseValueItemContainer;
            this.changedItem = changedItem as BaseValueItemContainer;

            DeleteChangeCommand = new SimpleCommand(obj => 
            {
                DoDeleteChange();
            });
        }
    }
}
