using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// A check of one object. Verify returns a new list on every call; an empty list means the
    /// object passed.
    /// </summary>
    public abstract class BaseRule<T> where T : BaseObject
    {
        public abstract List<Issue> Verify(T instance, VerificationContext context);
    }
}
