using System.Windows.Controls;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class BaseEditor: UserControl
    {
        /// <summary>
        /// Signature for a request to open a BaseObject for editing.
        /// </summary>
        public delegate void ItemEditRequestEventHandler(BaseObject item);

        /// <summary>
        /// Tells whether this editor shows the given item. Editors of one object override it.
        /// </summary>
        public virtual bool IsEditing(object item)
        {
            return false;
        }
    }
}
