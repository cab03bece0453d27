/*
 * Reports Guid.Empty in a GUID attribute of a value-item container. The constructor supplies the
 * extractor that picks the attribute, the message, and the level, which defaults to Error.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.SpecializedValues;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
    public class GuidValueValidRule<T> : BaseRule<T> where T : BaseValueItemContainer
    {
        private Func<T, GuidAttributeValue> valueExtractor;

        private string message;

        private IssueLevels level;

        public GuidValueValidRule(Func<T, GuidAttributeValue> valueExtractor, string message, IssueLevels level = IssueLevels.Error)
        {
            // A null extractor is rejected at construction, so Verify never has to check it.
            ObjectHelper.CheckNotNull(valueExtractor, "valueExtractor");

            this.level = level;
            this.message = message;
            this.valueExtractor = valueExtractor;
        }

        public override List<Issue> Verify(T instance, VerificationContext context)
        {
            List<Issue> issues = new List<Issue>();

            if (valueExtractor(instance).Value == Guid.Empty)
            {
                // The issue targets the extracted attribute value rather than the container, so it
                // points at that field.
                issues.Add(new Issue(valueExtractor(instance), message, level));
            }

            return issues;
        }
    }
}
