namespace Norrovio.OntologyDesigner.Base.Verifier
{
    /// <summary>
    /// Severity of an issue. Errors come first, so ordering issues by level groups the most severe
    /// ones at the top.
    /// </summary>
    public enum IssueLevels
    {
        Error = 0,
        Warning = 1,
        Info = 2
    }
}
