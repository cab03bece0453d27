using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// Runs its rules in order and stops at the first one that reports anything, so each rule may
    /// rely on all rules before it having passed.
    /// </summary>
    public class ConsequentRules<T> : RuleSet<T> where T : BaseObject
    {
        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            foreach (BaseRule<T> rule in this.Rules)
            {
                List<Issue> issues = rule.Verify(instance, context);

                if (issues.Count > 0)
                {
                    return issues;
                }
            }

            return new List<Issue>();
        }
    }
}
