/*
 * Wraps enumeration values for editing and builds the collection proxy that creates one value
 * proxy per model item. Only the code name is editable here; the numeric value is shown but not
 * set.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class EnumerationValueProxy : BaseItemProxy<EnumerationValue>
    {
        public EnumerationValueProxy() : base(new EnumerationValue(false))
        {
        }

        public EnumerationValueProxy(EnumerationValue value) : base(value)
        {
        }

        public string CodeName
        {
            get { return proxiedObject.CodeName.Value; }
            set
            {
                proxiedObject.CodeName.Value = value;
                OnPropertyChanged("CodeName");
            }
        }

        /// <summary>
        /// Read-only label built with the pattern "{0} ({1})", so code name Red with value 2 reads
        /// "Red (2)".
        /// </summary>
        public string DisplayName
        {
            get { return StringHelper.FillWith("{0} ({1})", 
                                               proxiedObject.CodeName.Value, 
                                               proxiedObject.Value.Value.ToString()); }
        }
    }

    public class EnumerationValuesProxy :
        BaseTypedItemCollectionProxy<EnumerationValue, EnumerationValueProxy>
    {
        public EnumerationValuesProxy(BaseTypedItemCollection<EnumerationValue> collection)
            : base(collection,
                   value => new EnumerationValueProxy(value))
        {
        }
    }
}
