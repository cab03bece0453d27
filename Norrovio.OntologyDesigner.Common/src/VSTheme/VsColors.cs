namespace Norrovio.OntologyDesigner.Common.VSTheme
{
    /// <summary>
    /// Resource keys of the host's theme colors. Each key is a string, under which the host (or the
    /// theme dictionaries) holds a Color.
    /// </summary>
    public static class VsColors
    {
        public static string WindowKey { get { return "VsColor.Window"; } }
    }
}
