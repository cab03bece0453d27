/*
 * Wraps a ShortStringDataValue the same way as the other data value proxies. Getters read the
 * model's current values, and setters store into the model and then raise PropertyChanged naming
 * the changed property.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    public class ShortStringDataValueProxy : BaseDataValueProxy
    {
        public ShortStringDataValueProxy(ShortStringDataValue dataValue, bool enabled) : base(enabled)
        {
            ObjectHelper.CheckNotNull(dataValue, "dataValue");
            this.dataValue = dataValue;
        }

        private ShortStringDataValue dataValue;
        public override string Name { get { return dataValue.Name.Value; } set { dataValue.Name.Value = value; OnPropertyChanged("Name"); } }

        public string DefaultValue { get { return dataValue.DefaultValue.Value; } set { dataValue.DefaultValue.Value = value; OnPropertyChanged("DefaultValue"); } }
        public bool Indexed { get { return dataValue.Indexed.Value; } set { dataValue.Indexed.Value = value; OnPropertyChanged("Indexed"); } }
        /// <summary>
        /// Key comes straight from the model and cannot be set. DataValuesProxy compares it with
        /// requirement keys.
        /// </summary>
        public override string Key { get { return dataValue.Key.Value; } }
    }
}
