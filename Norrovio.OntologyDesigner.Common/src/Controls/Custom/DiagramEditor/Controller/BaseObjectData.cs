namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
    /// <summary>
    /// Provides basic functionality for data classes that describe objects in a diagram.
    /// </summary>
    public abstract class BaseObjectData : IBaseObjectData
    {
        /// <summary>
        /// Gets the unique key of this instance.
        /// </summary>
        public abstract long UID { get; }
    }
}
