/*
 * Base for values that point to another ontology item by guid. Alongside Value it keeps
 * storedGuid, so a guid read from XML survives while Value is still null, and saving writes it
 * back. Loading parses the guid and passes the raw text to the subclass's DoLoad. Setting and
 * merging keep storedGuid in step with the referenced item.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues
{
	public abstract class BaseGuidReferenceValue<T> : BaseReferenceValue<T> where T : BaseGuidItem
	{
		XmlStoragePlace storagePlace;
		/// <summary>
		/// Guid.Empty means no reference. It is updated by InternalSetValue for non-merge origins,
		/// by InternalMerge from the source, and by InternalLoad.
		/// </summary>
		Guid storedGuid;
		protected abstract void DoLoad(string text, BaseLoadingContext context);

		/// <summary>
		/// Prefers the live item's guid, falls back to storedGuid, and returns null when both are
		/// empty. It throws when a non-null Value disagrees with storedGuid.
		/// </summary>
		protected string DoSave()
		{
			if (Value != null)
			{
				if (storedGuid != Value.Guid.Value)
				{
					throw new InvalidOperationException("Internal error: stored guid and actual object's guids does not match!");
				}
			}
			if (Value != null)
			{
				return Value.Guid.Value.ToString();
			}
			else if (storedGuid != Guid.Empty)
			{
				return storedGuid.ToString();
			}
			return null;
		}

		protected override void InternalSetValue(T newValue, SetValueOrigins origin)
		{
			// Merge origins are skipped because InternalMerge has already set storedGuid from the
			// source item.
			if (origin != SetValueOrigins.Merge && origin != SetValueOrigins.ExplicitMerge)
			{
				if (newValue != null)
				{
					storedGuid = newValue.Guid.Value;
				}
				else
				{
					storedGuid = Guid.Empty;
				}
			}
			base.InternalSetValue(newValue, origin);
		}

		protected override void InternalMerge(BaseValue value, MergeContext context)
		{
			if (value is BaseGuidReferenceValue<T>)
			{
				BaseGuidReferenceValue<T> baseGuidReferenceValueFrom = value as BaseGuidReferenceValue<T>;
				if (baseGuidReferenceValueFrom.Value != null)
				{
					storedGuid = baseGuidReferenceValueFrom.Value.Guid.Value;
				}
				else
				{
					storedGuid = Guid.Empty;
				}
			}
		}

		protected sealed override void InternalLoad(XmlDocument xmlDoc, XmlNode rootNode, BaseLoadingContext context)
		{
			XmlNode xmlNode = null;
			switch (storagePlace)
			{
				case XmlStoragePlace.Attribute:
					xmlNode = rootNode.Attributes[XmlName];
					break;
				case XmlStoragePlace.Element:
					xmlNode = rootNode[XmlName];
					break;
				default:
					throw new InvalidEnumArgumentException("Not supported storage place!");
			}
			if (xmlNode != null)
			{
				//resolve the string
				try
				{
					// Unparsable text yields Guid.Empty, but DoLoad still receives the original
					// text.
					storedGuid = new Guid(xmlNode.InnerText);
				}
				catch
				{
					storedGuid = Guid.Empty;
				}
				DoLoad(xmlNode.InnerText, context);
			}
			else
			{
				storedGuid = Guid.Empty;
				// With no node, both the guid and the value are cleared, and the origin is marked
				// as storage.
				this.InternalSetValue(null, SetValueOrigins.FromStorage);
			}
		}

		protected sealed override void InternalSave(XmlDocument xmlDoc, XmlNode rootNode)
		{
			string text = DoSave();
			switch (storagePlace)
			{
				case XmlStoragePlace.Attribute:
					XmlAttribute localAttribute = xmlDoc.CreateAttribute(XmlName);
					localAttribute.InnerText = text;
					rootNode.Attributes.Append(localAttribute);
					break;
				case XmlStoragePlace.Element:
					XmlElement localElement = xmlDoc.CreateElement(XmlName);
					localElement.InnerText = text;
					rootNode.AppendChild(localElement);
					break;
				default:
					throw new InvalidEnumArgumentException("Not supported storage place!");
			}
		}

		/// <summary>
		/// Compares only the referenced items' guids: both null is equal and exactly one null is
		/// not. storedGuid is ignored, so two values that hold only unresolved guids compare equal.
		/// </summary>
		public override Boolean IsEqualTo(Object obj)
		{
			if (obj is BaseGuidReferenceValue<T>)
			{
				BaseGuidReferenceValue<T> baseGuidReferenceValueObj = obj as BaseGuidReferenceValue<T>;
				if (baseGuidReferenceValueObj.Value == null && this.Value == null)
				{
					return true;
				}
				else if (baseGuidReferenceValueObj.Value != null && this.Value != null)
				{
					Guid objGuid = baseGuidReferenceValueObj.Value.Guid.Value;
					Guid currentGuid = this.Value.Guid.Value;
					return objGuid.Equals(currentGuid);
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		public BaseGuidReferenceValue(string newXmlName, string uid, BaseValueItemContainer newOwner, XmlStoragePlace newStoragePlace) : base(newXmlName, uid, newOwner)
		{
			storagePlace = newStoragePlace;
		}

		/// <summary>
		/// A value with no item but a loaded guid is not default.
		/// </summary>
		public override Boolean IsDefault { get { return (this.Value == null) && (storedGuid == Guid.Empty); } }
	}
}
