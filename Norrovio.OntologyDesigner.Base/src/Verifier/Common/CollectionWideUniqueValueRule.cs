using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier.Common
{
    /// <summary>
    /// Reports the extracted value when another item of the same parent collection holds an equal
    /// value.
    /// </summary>
    public class CollectionWideUniqueValueRule<T, TValue> : UniqueValueRule<T, TValue> where T : BaseCollectionItem
    {
        public CollectionWideUniqueValueRule(Func<T, BaseTypedValue<TValue>> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
            : base(GetSiblings, valueExtractor, message, level)
        {
        }

        private static IEnumerable<T> GetSiblings(T item)
        {
            // An item that is not in a collection has no siblings.
            return item.ParentCollection == null ? Enumerable.Empty<T>() : item.ParentCollection.AsIList().OfType<T>();
        }
    }
}
