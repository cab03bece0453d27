/*
 * Reference to a BaseDataValue by guid, resolved through
 * ChangedPropertyDataValueReferenceResolver. Loaded text, a merge source's guid and the current
 * guid for undo are all turned into that resolver rather than object assignments. An empty
 * reference displays as an empty string.
 */
using System;
using System.Windows;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.Utils;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
	public class ChangedPropertyDataValueReferenceValue : BaseGuidReferenceValue<BaseDataValue>
	{
		protected override void DoLoad(string text, BaseLoadingContext context)
		{
			context.AddResolver(new ChangedPropertyDataValueReferenceResolver(this, text));
		}

		/// <summary>
		/// For example, merging from a source whose Value is null sets this Value to null with
		/// origin ExplicitMerge. storedGuid was already made Guid.Empty by the base merge.
		/// </summary>
		protected override void InternalMerge(BaseValue value, MergeContext context)
		{
			base.InternalMerge(value, context);
			if (!(value is ChangedPropertyDataValueReferenceValue))
			{
				throw new ArgumentException("value");
			}
			if ((value as ChangedPropertyDataValueReferenceValue).Value == null)
			{
				base.InternalSetValue(null, SetValueOrigins.ExplicitMerge);
			}
			else
			{
				context.AddResolver(new ChangedPropertyDataValueReferenceResolver(this, (value as ChangedPropertyDataValueReferenceValue).Value.Guid.Value.ToString()));
			}
		}

		/// <summary>
		/// Only a non-null reference is recorded for undo.
		/// </summary>
		protected override void InternalPrepareUndoData(UndoContext context)
		{
			if (Value != null)
			{
				context.AddResolver(new ChangedPropertyDataValueReferenceResolver(this, Value.Guid.Value.ToString()));
			}
		}

		public ChangedPropertyDataValueReferenceValue(String newXmlName, String uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace = XmlStoragePlace.Element) : base(newXmlName, uid, newOwner, newStoragePlace)
		{
		}

		public override string ToString()
		{
			if (Value == null)
			{
				return String.Empty;
			}
			return Value.FriendlyName;
		}
	}
}
