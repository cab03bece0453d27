/*
 * Wraps a BooleanDataValue for editing. Every getter reads the wrapped member's Value directly, so
 * nothing is cached. Every setter writes through to the model and then raises PropertyChanged with
 * the matching property name.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    public class BooleanDataValueProxy : BaseDataValueProxy
    {
        public BooleanDataValueProxy(BooleanDataValue dataValue, bool enabled)
            : base(enabled)
        {
            ObjectHelper.CheckNotNull(dataValue, "dataValue");
            this.dataValue = dataValue;
        }
        private BooleanDataValue dataValue;
        public override string Name { get { return dataValue.Name.Value; } set { dataValue.Name.Value = value; OnPropertyChanged("Name"); } }

        public bool DefaultValue { get { return dataValue.DefaultValue.Value; } set { dataValue.DefaultValue.Value = value; OnPropertyChanged("DefaultValue"); } }
        public bool Indexed { get { return dataValue.Indexed.Value; } set { dataValue.Indexed.Value = value; OnPropertyChanged("Indexed"); } }
        /// <summary>
        /// Key has no setter. DataValuesProxy compares it with requirement keys when it renames
        /// proxies.
        /// </summary>
        public override string Key { get { return dataValue.Key.Value; } }
    }
}
