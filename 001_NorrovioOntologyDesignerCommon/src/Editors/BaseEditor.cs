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
    }
}
