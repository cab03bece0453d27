using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// One finding of a verification or repair run: the object it concerns (null when the object
    /// no longer exists), a message and a level. It does not change after construction.
    /// </summary>
    public class Issue
    {
        public Issue(BaseObject objectRef, string message, IssueLevels level)
        {
            this.ObjectRef = objectRef;
            this.Message = message;
            this.Level = level;
        }

        public BaseObject ObjectRef { get; private set; }

        public string Message { get; private set; }

        public IssueLevels Level { get; private set; }
    }
}
