/*
 * Resolves a data value GUID among the data values of the property held by the enclosing
 * PropertyChange. The constructor climbs from the value through its DataValueChange owner, the
 * DataValueChanges collection and that collection's parent, and keeps the PropertyChange it
 * reaches. Resolve needs no definitions, because the search space is that one property's
 * DataValues.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class ChangedPropertyDataValueReferenceResolver : BaseGuidResolver<ChangedPropertyDataValueReferenceValue, BaseDataValue>, ILocalResolver
    {
        /// <summary>
        /// ChangedClassPropertyReferenceResolver.PriorityValue is 0 + 1, so this evaluates to 2,
        /// the largest of these resolver priorities.
        /// </summary>
        public static readonly int PriorityValue = ChangedClassPropertyReferenceResolver.PriorityValue + 1;

		private PropertyChange propertyChange;
      
        public ChangedPropertyDataValueReferenceResolver(ChangedPropertyDataValueReferenceValue value, string newGuid)
            : base(value, newGuid, PriorityValue)
        {
            // Every step uses an as cast, so a wrong type at any level yields null, which the
            // check below turns into an ArgumentException.
            propertyChange = value.
                Traverse(p => (p.Owner as DataValueChange)).
                Traverse(p => (p.ParentCollection as DataValueChanges)).
                Traverse(p => (p.Parent as PropertyChange));

			if (propertyChange == null) {
				throw new ArgumentException("Invalid internal structure", "value");
			}
        }
        
        public void Resolve()
        {
            // Outcomes: blank GUID gives unset with validity unchanged; unparsable GUID or unset
            // ChangedProperty gives unset and invalid; a match gives set and valid; no match gives
            // unset and invalid.
            if (GuidEmpty)
                UnsetValue();
            else if (GuidValid && propertyChange.ChangedProperty.Value != null)
            {
                BaseDataValue dataValue = null;

                // The loop stops at the first data value whose Guid equals ReferencedGuid, so
                // duplicates later in DataValues are never reached.
                foreach (BaseDataValue dv in propertyChange.ChangedProperty.Value.DataValues)
                {
                    if (dv.Guid.Value == ReferencedGuid)
                    {
                        dataValue = dv;
                        break;
                    }
                }

                if (dataValue != null)
                {
                    SetValue(dataValue);
                    SetValid(true);
                }
                else
                {
                    UnsetValue();
                    SetValid(false);
                }

            }
            else
            {
                UnsetValue();
                SetValid(false);
            }
        }
    }
}
