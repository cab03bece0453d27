/*
 * Runs an IronPython script against the same Api object the editor builds and checks what it
 * prints through the IIde. The document comes from OntologyFiles; definition proxies for the
 * document, the native definition and each template share one ProxyContext. The script walks
 * inheritance order, base classes, property classes and settings, and the test compares its four
 * output lines in order.
 */
using System.Collections.Generic;
using System.Linq;
using IronPython.Hosting;
using Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Common
{
    public class ScriptApiTests
    {
        /// <summary>
        /// The four outputs cover inheritance order, a two-step base chain across definitions, a
        /// property class name from the native definition, and one inherited plus one default
        /// setting value.
        /// </summary>
        private const string Script = @"
d = api.Definition
api.Ide.Output(','.join([c.ClassName for c in d.GetClassesOrderedByInheritance()]))
news = d.ContentClasses.GetItem('News')
api.Ide.Output(news.BaseClass.ClassName + ' < ' + news.BaseClass.BaseClass.ClassName)
for p in news.Properties:
    api.Ide.Output(p.CodeName + ':' + p.PropertyClass.Name)
article = d.ContentClasses.GetItem('Article')
api.Ide.Output(article.Settings.GetItem('Caption').Value + ',' + article.Settings.GetItem('Layout').Value)
";

        [Fact]
        public void AScriptReadsTheOntologyAndReportsThroughTheIde()
        {
            using (var files = new OntologyFiles())
            using (var document = new Document(files["site.definition"], new[] { files["template.definition"] }, files["native.definition"], files["settings.xml"], new TestHost()))
            {
                // The API as EditorViewModel.CreateScriptAPI builds it, run as ProcessPythonScript runs it.
                var context = new ProxyContext(document.NativeDefinition, document.Definition, document.Templates, document.SettingsRepository);
                // Template proxies are built with the same context as the document and native
                // proxies.
                var templates = document.Templates.Select(t => DefinitionProxy.Create(t, context)).ToList();
                // A second host just for the script keeps the document's host out of the compared
                // output.
                var host = new TestHost();
                // The api is the one object the script can reach, under the variable name the
                // script uses.
                var api = new Api(DefinitionProxy.Create(document.Definition, context), DefinitionProxy.Create(document.NativeDefinition, context), templates, host, false, false);

                var engine = Python.CreateEngine();
                var scope = engine.CreateScope();
                scope.SetVariable("api", api);
                engine.CreateScriptSourceFromString(Script).Compile().Execute(scope);

                // Expected: News before Article although Article comes first in the file; Caption
                // "Breaking" inherited from News; Layout "wide" from the settings default.
                // Splitting on both line-break characters and dropping empty entries works with
                // the newline AppendLine writes on any platform.
                Assert.Equal(new[] { "News,Article", "Page < HierarchicalContent", "Title:ShortString", "Breaking,wide" },
                    host.Output.ToString().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
