/*
 * Abstract collection item whose only addition is a GuidAttributeValue, created in the constructor
 * and exposed read-only so that derived items share one Guid member.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public abstract class BaseGuidItem : BaseCollectionItem
	{
		public BaseGuidItem(string xmlNodeName, bool newReadOnly = false)
			: base(xmlNodeName, newReadOnly)
		{
			this.Guid = new GuidAttributeValue(this);
		}

		public GuidAttributeValue Guid { get; private set; }

	}
}
