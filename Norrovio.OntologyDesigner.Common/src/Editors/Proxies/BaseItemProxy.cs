/*
 * Base for view-side wrappers around one ontology object. It holds a non-null reference to that
 * object and offers subclasses a helper for raising PropertyChanged.
 */
using System.ComponentModel;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public abstract class BaseItemProxy<T> : INotifyPropertyChanged where T : BaseObject
    {
        public BaseItemProxy(T proxiedObject)
        {
            // Rejects null at construction, so subclasses can read proxiedObject without checking
            // it.
            ObjectHelper.CheckNotNull(proxiedObject, "proxiedObject");
            this.proxiedObject = proxiedObject;
        }

        protected readonly T proxiedObject;
        public T ProxiedObject { get { return proxiedObject; } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
