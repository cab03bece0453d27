/*
 * Wraps references to properties for editing. The collection proxy creates one reference proxy per
 * model item and also carries the list of properties offered for selection, which must not be
 * null. Each reference proxy formats its target as class and property names.
 */
using System.Collections.Generic;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;

using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class PropertyReferenceCollectionProxy : 
        BaseTypedItemCollectionProxy<PropertyReference, PropertyReferenceProxy>
    {
        public PropertyReferenceCollectionProxy(BaseTypedItemCollection<PropertyReference> collection,
                                                IEnumerable<PropertyInfo> availableProperties)
            : base(collection,
                   p => new PropertyReferenceProxy(p))
        {
            ObjectHelper.CheckNotNull(availableProperties, "availableProperties");

            AvailableProperties = availableProperties;
        }

        /// <summary>
        /// Stored as given at construction and settable only inside this class.
        /// </summary>
        public IEnumerable<PropertyInfo> AvailableProperties { get; private set; }
    }

    public class PropertyReferenceProxy : BaseItemProxy<PropertyReference>
    {
        /// <summary>
        /// Finds the owning class by checking whether the property's parent collection belongs to a
        /// ContentClass. Returns null for a null property, a property not in a collection, or a
        /// collection owned by something else.
        /// </summary>
        private ContentClass GetClass(Property property)
        {
            if (property == null)
            {
                return null;
            }

            if (property.ParentCollection != null
                && property.ParentCollection.Parent is ContentClass)
            {
                return property.ParentCollection.Parent as ContentClass;
            }

            return null;
        }

        public PropertyReferenceProxy(PropertyReference newPropertyReference) :
            base(newPropertyReference)
        {
        }

        /// <summary>
        /// A property Title owned by class Article reads "Article.Title". Without an owning class
        /// it reads "(unknown).Title", and with no referenced property it reads "(none)".
        /// </summary>
        public string ReferencedPropertyName
        {
            get
            {
                if (proxiedObject.ReferencedProperty.Value != null)
                {
                    var ownerClass = GetClass(proxiedObject.ReferencedProperty.Value);
                    if (ownerClass != null)
                    {
                        return StringHelper.FillWith("{0}.{1}", 
                                                     ownerClass.ClassName.Value,
                                                     proxiedObject.ReferencedProperty.Value.CodeName.Value);
                    }

                    return StringHelper.FillWith("(unknown).{0}",
                                                 proxiedObject.ReferencedProperty.Value.CodeName.Value);
                }

                return "(none)";
            }
        }
    }
}
