/*
 * Reference to a ContentClass by guid. DoLoad receives the raw attribute or element text and
 * queues a ContentClassReferenceResolver with it. Merge and undo queue the same resolver with a
 * guid string, and the constructor defaults to element storage.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.Utils;
namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
	public class ContentClassReferenceValue : BaseGuidReferenceValue<ContentClass>
	{
		protected override void DoLoad(string text, BaseLoadingContext context)
		{
			context.AddResolver(new ContentClassReferenceResolver(this, text));
		}

		/// <summary>
		/// The source must be another ContentClassReferenceValue. A null source value clears this
		/// one directly, while a non-null one is re-resolved by guid instead of sharing the
		/// source's object.
		/// </summary>
		protected override void InternalMerge(BaseValue value, MergeContext context)
		{
			base.InternalMerge(value, context);
			if (!(value is ContentClassReferenceValue))
			{
				throw new ArgumentException("value");
			}
			if ((value as ContentClassReferenceValue).Value == null)
			{
				base.InternalSetValue(null, SetValueOrigins.ExplicitMerge);
			}
			else
			{
				context.AddResolver(new ContentClassReferenceResolver(this, (value as ContentClassReferenceValue).Value.Guid.Value.ToString()));
			}
		}

		protected override void InternalPrepareUndoData(UndoContext context)
		{
			if (Value != null)
			{
				context.AddResolver(new ContentClassReferenceResolver(this, Value.Guid.Value.ToString()));
			}
		}

		public ContentClassReferenceValue(String xmlNodeName, String uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element) : base(xmlNodeName, uid, newOwner, newStoragePlace)
		{
		}

		/// <summary>
		/// Returns an empty string when there is no reference.
		/// </summary>
		public override string ToString()
		{
			if (this.Value != null)
			{
				return this.Value.FriendlyName;
			}
			else
			{
				return String.Empty;
			}
		}
	}
}
