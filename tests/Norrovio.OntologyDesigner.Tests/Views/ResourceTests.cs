/*
 * Checks that resources the application loads from the Common assembly exist under the names it
 * asks for. One test loads the Python highlighting definition through AvalonEdit's
 * HighlightingLoader and checks its name and a keyword. The other checks the manifest resource
 * names of the diagram images and the entries of the WPF g.resources table.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Views
{
    public class ResourceTests
    {
        /// <summary>
        /// The assembly is found through one of its types, Document.
        /// </summary>
        private static readonly Assembly CommonAssembly = typeof(Norrovio.OntologyDesigner.Common.Document).Assembly;

        [Fact]
        public void ThePythonHighlightingLoadsAsTheScriptEditorsLoadIt()
        {
            // A wrong resource name gives a null stream, so the test fails before any highlighting
            // is read.
            using (Stream s = CommonAssembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Resources.Python.xshd"))
            {
                var definition = (XshdHighlightingDefinition)HighlightingLoader.Load(new XmlTextReader(s), HighlightingManager.Instance);
                Assert.Equal("Python", definition.Name);
                Assert.Contains("def", definition.Keywords);
            }
        }

        [Fact]
        public void EveryResourceTheCodeLoadsByNameOrPackUriIsInTheAssembly()
        {
            // The names the diagram control and the pack URIs of Editor, BaseDialogWindow and DocumentationProvider give.
            foreach (var name in new[] { "abstractClass", "class", "innerClass", "interface", "innerInterface", "relation" })
            {
                Assert.NotNull(CommonAssembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Resources." + name + ".png"));
            }

            var parts = new HashSet<string>();
            // g.resources holds the compiled WPF parts keyed by their lower-case relative paths,
            // which is what pack URIs are resolved against.
            using (var reader = new ResourceReader(CommonAssembly.GetManifestResourceStream("Norrovio.OntologyDesigner.Common.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    parts.Add((string)entry.Key);
                }
            }
            var images = new[] { "Checkbox", "ContentChild", "ContentChildren", "ContentParent", "ContentParents", "DateTime", "Enumeration", "Enumerations", "File", "Float", "HTML", "InnerContents", "Integer", "Link", "LongString", "NodeParent", "ShortString" };
            var expected = new[] { "images/bright.baml", "images/dark.baml", "images/icons.baml", "vstheme/vsstyles.baml", "themes/generic.baml" }
                .Concat(images.Select(i => "images/documentation/" + i.ToLowerInvariant() + ".png"));
            // Comparing the missing entries with an empty array makes a failure list every missing
            // name at once.
            Assert.Equal(new string[0], expected.Where(e => !parts.Contains(e)).ToArray());
        }
    }
}
