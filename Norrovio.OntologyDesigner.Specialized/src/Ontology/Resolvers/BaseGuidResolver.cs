/*
 * Parses a GUID text once, at construction, into the referenced Guid and two flags that subclass
 * Resolve methods branch on: whether the text parsed, and whether it names no target at all. The
 * value and priority go to BaseTypedResolver unchanged.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers
{
    public class BaseGuidResolver<V, VT> : BaseTypedResolver<V, VT> where V : BaseTypedValue<VT>
	{
		private Guid referencedGuid;

		protected Guid ReferencedGuid
		{
			get { return referencedGuid; }
		}

		private bool guidValid;

		protected bool GuidValid
		{
			get { return guidValid; }
		}

		private bool guidEmpty;

		protected bool GuidEmpty
		{
			get { return guidEmpty; }
		}

		public BaseGuidResolver(V newValue, string newGuid, int newPriority = 0)
			: base(newValue, newPriority)
		{
			try
			{
				// Empty text is an explicit blank reference, so it counts as valid and empty. A
				// null or malformed string makes the Guid constructor throw, and the catch marks
				// it invalid and not empty.
				if (newGuid == "")
				{
					referencedGuid = Guid.Empty;
					guidValid = true;
					guidEmpty = true;
				}
				else
				{
					referencedGuid = new Guid(newGuid);
					guidValid = true;
					// Text that parses to Guid.Empty is also treated as empty; any other GUID
					// leaves guidEmpty at its default of false.
					if (referencedGuid == Guid.Empty)
						guidEmpty = true;
				}
			}
			catch
			{
				referencedGuid = Guid.Empty;
				guidValid = false;
				guidEmpty = false;
			}
		}
	}
}
