namespace Norrovio.OntologyDesigner.Common.VSTheme
{
    /// <summary>
    /// Resource keys of the host's theme brushes. Each key is a string, under which the host (or the
    /// theme dictionaries) holds a Brush.
    /// </summary>
    public static class VsBrushes
    {
        public static string WindowKey { get { return "VsBrush.Window"; } }
    }
}
