/*
 * Gives a read-only view of a verifier issue: its message, level and object reference, plus a
 * label for the item it concerns. The issue is required at construction and is never replaced.
 */
using System.Diagnostics.CodeAnalysis;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Utils;

using Norrovio.Utils.Helpers;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
         Justification ="Instantiated with dependency injection.")]
    public class IssueProxy
    {
        private readonly Issue issue;
        
        public IssueProxy(Issue issue)
        {
            ObjectHelper.CheckNotNull(issue, "issue");

            this.issue = issue;
        }

        public string Message
        {
            get { return issue.Message; }
        }

        public IssueLevels Level
        {
            get { return issue.Level; }
        }

        public string RelatedItem
        {
            get { return GetRelatedItem(); }
        }

        public BaseObject ObjectRef
        {
            get { return issue.ObjectRef; }
        }

        /// <summary>
        /// Walks up the parent chain from ObjectRef, stopping at the first BaseValueItemContainer,
        /// which may be the object itself. If ObjectRef is null or no ancestor qualifies, the walk
        /// ends at null and the label is "&lt;unknown&gt;".
        /// </summary>
        private string GetRelatedItem()
        {
            BaseObject relatedObject = issue.ObjectRef;
            
            // Go up to the closest value item container
            while ((relatedObject != null) && !(relatedObject is BaseValueItemContainer))
            {
                relatedObject = BaseObjectHelper.GetParent(relatedObject);
            }

            return (relatedObject != null) ? relatedObject.FriendlyName : "<unknown>";
        }
    }
}
