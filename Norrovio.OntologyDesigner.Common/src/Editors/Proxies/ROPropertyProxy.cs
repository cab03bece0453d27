/*
 * Read-only view of a property that exposes its code name and an icon key computed by ImageUtils
 * from the property.
 */
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class ROPropertyProxy : BaseItemProxy<Property>
    {
        public ROPropertyProxy(Property property) : base(property)
        {
        }

        public string CodeName
        {
            get { return proxiedObject.CodeName.Value; }
        }

        public string IconKey
        {
            get { return ImageUtils.GeneratePropertyIconKey(proxiedObject); }
        }
    }
}
