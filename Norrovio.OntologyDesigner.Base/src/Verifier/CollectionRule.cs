/*
 * Applies one item rule to every item a function extracts from the verified object and
 * concatenates their issues in item order. The same context goes to each item check. An empty
 * collection yields an empty list.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// Runs a rule on each item of a child collection of the verified object and returns all their
    /// issues.
    /// </summary>
    public class CollectionRule<TParent, TItem> : BaseRule<TParent> where TParent : BaseObject where TItem : BaseObject
    {
        private readonly Func<TParent, IEnumerable<TItem>> collectionExtractor;

        private readonly BaseRule<TItem> itemRule;

        /// <summary>
        /// Both arguments are required. The extractor runs once per Verify call, so it sees the
        /// collection as it is at that moment.
        /// </summary>
        public CollectionRule(Func<TParent, IEnumerable<TItem>> collectionExtractor, BaseRule<TItem> itemRule)
        {
            if (collectionExtractor == null)
            {
                throw new ArgumentNullException("collectionExtractor");
            }

            if (itemRule == null)
            {
                throw new ArgumentNullException("itemRule");
            }

            this.collectionExtractor = collectionExtractor;
            this.itemRule = itemRule;
        }

        public override List<Issue> Verify(TParent instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();
            foreach (TItem item in this.collectionExtractor(instance))
            {
                // An item with several issues contributes all of them; nothing stops at the first
                // faulty item.
                issues.AddRange(this.itemRule.Verify(item, context));
            }

            return issues;
        }
    }
}
