using System;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common
{
	/// <summary>
	/// Entry to put in the undo/redo history.
	/// </summary>
	public class HistoryEntry
	{
		/// <summary>
		/// Item and State are set only here; State is opaque to this class and is handed back as it
		/// was stored.
		/// </summary>
		public HistoryEntry(BaseObject item, object state)
		{
            Item = item;
            State = state;
		}

        /// <summary>
        /// The object being effected by the operation described in the history entry.
        /// </summary>
        public BaseObject Item { get; private set; }

        /// <summary>
        /// The state of the object described by this history entry.
        /// </summary>
        public object State { get; private set; }
    }

	/// <summary>
	/// Data representing a new content class being created.
	/// </summary>
	public class NewClassData
    {
        /// <summary>
        /// The type of class created, e.g. a folder, a table, etc.
        /// </summary>
        public ContentClassTypes ClassType { get; set; }
        
        /// <summary>
        /// Name of the class created.
        /// </summary>
        public string Name { get; set; }        
    }

	/// <summary>
	/// Data representing a new property class being created.
	/// </summary>
	public class NewPropertyClassData
    {
        /// <summary>
        /// Type of property class created, i.e. float, int, etc.
        /// </summary>
        public PropertyBaseClassTypes BaseClassType { get; set; }
        
        /// <summary>
        /// Name of the property class created.
        /// </summary>
        public string Name { get; set; }        
    }
	
	/// <summary>
	/// Data representing a new property being created.
	/// </summary>
	public class NewPropertyData
    {
        /// <summary>
        /// The type of property created.
        /// </summary>
        public PropertyClass PropertyClass { get; set; }
        
        /// <summary>
        /// Name of the property created.
        /// </summary>
        public string Name { get; set; }        
    }

    /// <summary>
    /// Model to use when creating a new script
    /// </summary>
    public class NewScriptData
    {
        /// <summary>
        /// Type of new script
        /// </summary>
        public Common.ScriptTypes ScriptType { get; set; }
    }

	/// <summary>
	/// Data used for undoing a set of operations. This isn't a 1:1 mapping between undo/redo steps,
	/// since some commands will undo multiple steps at once.
	/// </summary>
	public class HistoryUndoData
	{
		/// <summary>
		/// Steps is stored as given, with no range check here.
		/// </summary>
		public HistoryUndoData(int steps)
		{
            Steps = steps;
		}

        /// <summary>
        /// Number of undo steps included.
        /// </summary>
        public int Steps { get; private set; }
    }
}
