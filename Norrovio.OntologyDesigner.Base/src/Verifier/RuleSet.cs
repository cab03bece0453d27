/*
 * Combines rules for one object type: each rule runs on the same instance and context, and their
 * issues are concatenated in the order the rules were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// Runs all its rules in the order they were added and returns their issues one after another.
    /// </summary>
    public class RuleSet<T> : BaseRule<T>, IEnumerable<BaseRule<T>> where T : BaseObject
    {
        /// <summary>
        /// Filled only through Add, which rejects null, so Verify never meets a null rule.
        /// </summary>
        private readonly List<BaseRule<T>> rules = new List<BaseRule<T>>();

        /// <summary>
        /// Exposed for derived sets such as ConsequentRules that change how the rules are run.
        /// </summary>
        protected IList<BaseRule<T>> Rules
        {
            get
            {
                return this.rules;
            }
        }

        /// <summary>
        /// Together with IEnumerable, this lets a rule set be filled with collection initializer
        /// syntax.
        /// </summary>
        public void Add(BaseRule<T> rule)
        {
            if (rule == null)
            {
                throw new ArgumentNullException("rule");
            }

            this.rules.Add(rule);
        }

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();

            // Every rule runs even after an earlier one has reported issues.
            foreach (BaseRule<T> rule in this.rules)
            {
                issues.AddRange(rule.Verify(instance, context));
            }

            return issues;
        }

        public IEnumerator<BaseRule<T>> GetEnumerator()
        {
            return this.rules.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
