/*
 * Edit proxy for a class's own property; its display name is the property's code name.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class PropertyProxy : BasePropertyProxy
    {
        public PropertyProxy(Property property) : base(property)
        {
        }

        public override string DisplayName
        {
            get { return proxiedObject.CodeName.Value; }
        }
    }
}
