/*
 * Proxy collection for content class references. Each model reference is wrapped in a
 * ClassReferenceProxy, and the classes a reference may point to are carried alongside.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class ClassReferenceCollectionProxy : BaseTypedItemCollectionProxy<ContentClassReference, ClassReferenceProxy>
    {
        public IEnumerable<ContentClassInfo> AvailableClasses { get; private set; }

        public ClassReferenceCollectionProxy(
            BaseTypedItemCollection<ContentClassReference> collection,
            IEnumerable<ContentClassInfo> availableClasses)
            : base(collection, c => new ClassReferenceProxy(c))
        {
            // The base constructor has already built the proxies when this check runs; a null list
            // still aborts construction.
            ObjectHelper.CheckNotNull(availableClasses, "availableClasses");
            AvailableClasses = availableClasses;
        }
    }
}
