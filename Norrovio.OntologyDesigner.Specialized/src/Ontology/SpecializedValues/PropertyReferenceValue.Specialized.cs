/*
 * Reference to a Property by guid, using PropertyReferenceResolver where
 * ChangedClassPropertyReferenceValue uses its own resolver for the same target type. DoLoad,
 * InternalMerge and InternalPrepareUndoData all queue this resolver with a guid string.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.Utils;
namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
	public class PropertyReferenceValue : BaseGuidReferenceValue<Property>
	{
		protected override void DoLoad(string text, BaseLoadingContext context)
		{
			context.AddResolver(new PropertyReferenceResolver(this, text));
		}

		/// <summary>
		/// After the base merge sets storedGuid, a null source value clears Value via
		/// ExplicitMerge. A non-null one queues a resolver with the source item's guid instead of
		/// copying the object.
		/// </summary>
		protected override void InternalMerge(BaseValue value, MergeContext context)
		{
			base.InternalMerge(value, context);
			if (!(value is PropertyReferenceValue))
			{
				throw new ArgumentException("value");
			}
			if ((value as PropertyReferenceValue).Value == null)
			{
				base.InternalSetValue(null, SetValueOrigins.ExplicitMerge);
			}
			else
			{
				context.AddResolver(new PropertyReferenceResolver(this, (value as PropertyReferenceValue).Value.Guid.Value.ToString()));
			}
		}

		protected override void InternalPrepareUndoData(UndoContext context)
		{
			if (Value != null)
			{
				context.AddResolver(new PropertyReferenceResolver(this, Value.Guid.Value.ToString()));
			}
		}

		public PropertyReferenceValue(String xmlNodeName, String uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element) : base(xmlNodeName, uid, newOwner, newStoragePlace)
		{
		}

		/// <summary>
		/// Returns an empty string when no Property is referenced.
		/// </summary>
		public override string ToString()
		{
			if (this.Value == null)
			{
				return String.Empty;
			}
			return this.Value.FriendlyName;
		}
	}
}
