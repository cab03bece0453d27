/*
 * Wraps a Culture for data binding. The constructor rejects null or non-Culture input. Getters
 * read the culture's value holders directly, and setters write through to them and raise property
 * change notifications.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class CultureEditorViewModel : BaseViewModel
    {
        private Culture culture;

        public CultureEditorViewModel(object newCulture, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            Norrovio.Utils.Helpers.ObjectHelper.CheckNotNull(newCulture, "newCulture");
            if (!(newCulture is Culture)) { throw new ArgumentException("newCulture"); }
            culture = (newCulture as Culture);
        }

        public bool CanEdit
        {
            // Editable exactly when the culture's metadata, read as DefinitionMetadata, is not
            // marked read-only.
            get { return !(culture.Metadata as Specialized.Ontology.DefinitionMetadata).IsReadOnly; }
        }

        public string Name
        {
            get { return culture.Name.Value; }
            set
            {
                culture.Name.Value = value;
                OnPropertyChanged("Name");
                // Only a rename is reported to the dispatcher, so the tree item showing this
                // culture can refresh its label; an LCID change raises only the property
                // notification.
                editorDispatcher.NotifyTreeStructureItemChanged(culture);
            }
        }

        public int LCID
        {
            get { return culture.LCID.Value; }
            set
            {
                culture.LCID.Value = value;
                OnPropertyChanged("LCID");
            }
        }

        public override BaseObject EditedObject
        {
            get { return culture; }
        }
    }
}
