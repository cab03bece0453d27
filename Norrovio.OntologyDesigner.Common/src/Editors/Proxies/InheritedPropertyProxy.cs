/*
 * Property proxy whose display name shows the code name and the class the property belongs to. It
 * records whether the property was inherited but does not use that flag itself.
 */
using System.Linq;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class InheritedPropertyProxy : BasePropertyProxy
    {
        public bool IsInherited { get; private set; }

        public InheritedPropertyProxy(Property property, bool isInherited) : base(property)
        {
            this.IsInherited = isInherited;
        }

        public override string DisplayName
        {
            get
            {
                var parentClass = PropertyHelper.GetParentClass(proxiedObject);
                // For code name Title in class Article, the display name is "Title (from
                // Article)". Without a parent class it reads "(from unknown)".
                string parentName = parentClass != null ? parentClass.ClassName.Value : "unknown";
                return proxiedObject.CodeName.Value + " (from " + parentName + ")";
            }
        }
    }
}
