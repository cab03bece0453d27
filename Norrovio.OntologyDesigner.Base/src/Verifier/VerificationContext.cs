namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// Data shared by all rules of one verification run; callers derive from it to pass their own
    /// data, and composite rules hand it on unchanged.
    /// </summary>
    public abstract class VerificationContext
    {
    }
}
