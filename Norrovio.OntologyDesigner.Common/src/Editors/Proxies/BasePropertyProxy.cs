/*
 * Base for property proxies. It exposes the wrapped property's code name and an icon key built
 * from the property, and leaves the display name to each subclass.
 */
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public abstract class BasePropertyProxy : BaseItemProxy<Property>
    {
        public BasePropertyProxy(Property property) : base(property)
        {

        }

        public abstract string DisplayName { get; }

        public string CodeName
        {
            get { return proxiedObject.CodeName.Value; }
        }

        public string IconResourceKey
        {
            // Computed on every read, so the key follows any change to the property without a
            // change notification.
            get { return ImageUtils.GeneratePropertyIconKey(proxiedObject); }
        }
    }
}
