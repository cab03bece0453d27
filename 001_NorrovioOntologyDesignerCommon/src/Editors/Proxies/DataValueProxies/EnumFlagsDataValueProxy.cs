using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
    /// <summary>
    /// Only Name and Indexed can be edited here. The flags default value is not exposed by this
    /// proxy.
    /// </summary>
    public class EnumFlagsDataValueProxy : BaseDataValueProxy
    {
        public EnumFlagsDataValueProxy(EnumFlagsDataValue dataValue, bool enabled)
            : base(enabled)
        {
            ObjectHelper.CheckNotNull(dataValue, "dataValue");
            this.dataValue = dataValue;
        }
        private EnumFlagsDataValue dataValue;
        public override string Name { get { return (dataValue as BaseDataValue).Name.Value; } set { (dataValue as BaseDataValue).Name.Value = value; OnPropertyChanged("Name"); } }

        public bool Indexed { get { return (dataValue as BaseDataValue).Indexed.Value; } set { (dataValue as BaseDataValue).Indexed.Value = value; OnPropertyChanged("Indexed"); } }
        public override string Key { get { return (dataValue as BaseDataValue).Key.Value; } }
    }
}
