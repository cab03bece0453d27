// Stand-in for AvalonEdit's highlighting registry: definitions are kept by name and by file extension.
using System;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        /// <summary>
        /// This stub's Instance starts with no definitions, whereas AvalonEdit's comes with its
        /// built-in ones already registered.
        /// </summary>
        private static readonly HighlightingManager instance = new HighlightingManager();
        private readonly Dictionary<string, IHighlightingDefinition> byName = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns null for a name that was never registered.
        /// </summary>
        public IHighlightingDefinition GetDefinition(string name)
        {
            IHighlightingDefinition definition;
            // A null name gives null in this stub, unlike AvalonEdit, which throws.
            return name != null && byName.TryGetValue(name, out definition) ? definition : null;
        }

        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (highlighting == null) throw new ArgumentNullException("highlighting");
            lock (byName)
            {
                byName[name] = highlighting;
                foreach (var extension in extensions ?? new string[0])
                {
                    byExtension[extension] = highlighting;
                }
            }
        }
    }
}
