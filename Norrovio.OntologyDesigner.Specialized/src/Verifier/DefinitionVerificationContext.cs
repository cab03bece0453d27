/*
 * Extends the base verification context with one Definition, supplied at construction and exposed
 * through a read-only property.
 */
namespace Norrovio.OntologyDesigner.Specialized.Verifier
{
    using Norrovio.OntologyDesigner.Base.Verifier;
    using Norrovio.OntologyDesigner.Specialized.Ontology;
    using Norrovio.Utils.Helpers;

    public class DefinitionVerificationContext : VerificationContext
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructor and every reader of Definition sees
        /// the same instance.
        /// </summary>
        private readonly Definition definition;

        public DefinitionVerificationContext(Definition definition)
        {
            ObjectHelper.CheckNotNull(definition, "definition");
            this.definition = definition;
        }

        public Definition Definition
        {
            get
            {
                return this.definition;
            }
        }
    }
}
