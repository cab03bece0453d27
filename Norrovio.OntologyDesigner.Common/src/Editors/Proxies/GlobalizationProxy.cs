/*
 * Wraps the language list and each language for editing. The collection proxy creates one
 * LangProxy per Lang. Each setter writes through to the model and raises a notification named
 * after the proxy property.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class GlobalizationProxy : 
        BaseTypedItemCollectionProxy<Lang, LangProxy>
    {
        public GlobalizationProxy(BaseTypedItemCollection<Lang> collection) :
            base(collection,
                 lang => new LangProxy(lang))
        {
        }
    }

    public class LangProxy : BaseItemProxy<Lang>
    {
        public LangProxy(Lang lang) : base(lang)
        {
        }

        public LangProxy() : base(new Lang(false))
        {
        }

        public string Name
        {
            get { return proxiedObject.Name.Value; }
            set
            {
                proxiedObject.Name.Value = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return proxiedObject.Description.Value; }
            set
            {
                proxiedObject.Description.Value = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The model field is named Lcid while the proxy exposes LCID, and the notification uses
        /// the proxy's name so bindings match.
        /// </summary>
        public int LCID
        {
            get { return proxiedObject.Lcid.Value; }
            set
            {
                proxiedObject.Lcid.Value = value;
                OnPropertyChanged("LCID");
            }
        }
    }
}
