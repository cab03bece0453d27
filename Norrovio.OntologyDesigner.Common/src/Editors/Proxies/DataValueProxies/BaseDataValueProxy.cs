/*
 * Abstract base for the editor-side wrappers around data values. Subclasses supply Name and Key
 * and call OnPropertyChanged from their setters so that bound views refresh. Each one gets a fixed
 * Enabled flag from its constructor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    public abstract class BaseDataValueProxy : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Set only in the constructor, so a proxy's Enabled value never changes afterwards.
        /// </summary>
        private readonly bool enabled;
        public BaseDataValueProxy( bool enabled)
        {
            this.enabled = enabled;
        }

        public bool Enabled { get { return this.enabled; } }

        abstract public string Name { get; set; }
        abstract public string Key { get; }
        
    }
}
