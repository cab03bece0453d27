/*
 * Opens documents against the definitions and settings file copied next to the test assembly,
 * inside a temporary solution folder holding a Site and a Model project folder. The first test
 * checks that a new, empty document opens, has settings infos for every shipped property class,
 * and verifies with no errors after RepairService has run. The second runs the shipped code
 * generation script through an Api whose IIde finds the target project by the name stored in the
 * definition and falls back to the document's project. It then compares the generated file and the
 * output message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using IronPython.Hosting;
using Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Fixing;
using Norrovio.OntologyDesigner.Specialized.Scripts;
using Norrovio.OntologyDesigner.Specialized.Verifier;
using VisualStudioHost;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Host
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own solution folder and
    /// Dispose deletes it afterwards.
    /// </summary>
    public class HostTests : IDisposable
    {
        private readonly string solutionFolder = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));

        public HostTests()
        {
            // Site holds the opened document; Model is where code generation writes.
            Directory.CreateDirectory(Path.Combine(solutionFolder, "Site"));
            Directory.CreateDirectory(Path.Combine(solutionFolder, "Model"));
        }

        public void Dispose()
        {
            Directory.Delete(solutionFolder, true);
        }

        private static string Shipped(string name)
        {
            // The files come from a Definitions folder next to the test assembly, so they must be
            // copied there at build time.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Definitions", name);
        }

        private Document Open(string documentText, FolderSolution solution)
        {
            var path = Path.Combine(solutionFolder, "Site", "site.definition");
            File.WriteAllText(path, documentText);
            // No templates are passed, and the Site folder is looked up in the solution to serve
            // as the document's project.
            return new Document(path, new string[0], Shipped("base.definition"), Shipped("SettingDescriptions.xml"), solution.GetItem("Site", null));
        }

        [Fact]
        public void ShippedDefinitionsOpenANewDocumentThatVerifiesWithoutErrors()
        {
            // Empty text opens a new document on the shipped native definition.
            using (var document = Open(string.Empty, new FolderSolution(solutionFolder)))
            {
                Assert.Contains(document.NativeDefinition.ContentClasses, c => c.ClassName.Value == "HierarchicalContent");
                // Every shipped property class needs a settings description, looked up by its
                // Guid.
                Assert.All(document.NativeDefinition.PropertyClasses, pc => Assert.NotNull(document.SettingsRepository.PropertySettingsProvider.GetInfos(pc.Guid.Value)));

                // The callback answers true to every message it receives, before verification runs
                // on the repaired definition.
                RepairService.Fix(document.Definition, message => true, document.SettingsRepository);
                var issues = new OntologyVerifier(document.SettingsRepository).DefinitionRule.Verify(document.Definition, new DefinitionVerificationContext(document.Definition));

                // Warnings are allowed; only issues at Error level fail the test.
                Assert.DoesNotContain(issues, i => i.Level == IssueLevels.Error);
            }
        }

        [Fact]
        public void CodeGenerationWritesOneClassFileIntoTheModelProject()
        {
            var solution = new FolderSolution(solutionFolder);
            // CoreModelGenerationProject names the Model folder and CoreModelGenerationPath the
            // subfolder inside it. The expected output needs InheritGuid to resolve to
            // HierarchicalContent in the shipped native definition, and the two property classes
            // to produce string and int.
            var documentText =
                "<Definition Name=\"MySite\" Type=\"1\" Guid=\"5b0f3a52-4f0e-4a8e-9d8e-0c7d3c1b2a11\" CoreModelGenerationProject=\"Model\" CoreModelGenerationPath=\"Generated/Content\">" +
                "<ContentClasses><ContentClass Guid=\"0e6f0c55-8a55-4a43-bb0b-7a1f4f6c8d21\" ClassName=\"Article\" Namespace=\"MySite.Content\" TableName=\"article\">" +
                "<ClassType>1</ClassType><InheritGuid>70d3fa26-2174-4401-a06f-d27a848deeb3</InheritGuid><Properties>" +
                "<Property Guid=\"c1a3e4a6-6c3e-4f0b-9a43-3c2b0f9b8e01\"><CodeName>Title</CodeName><PropertyClassGuid>92211aca-9ee9-4eaa-8a33-7deb685e077f</PropertyClassGuid></Property>" +
                "<Property Guid=\"c1a3e4a6-6c3e-4f0b-9a43-3c2b0f9b8e02\"><CodeName>Views</CodeName><PropertyClassGuid>80c49174-1a78-4c62-83b9-218f3374da13</PropertyClassGuid></Property>" +
                "</Properties></ContentClass></ContentClasses></Definition>";

            using (var document = Open(documentText, solution))
            {
                var context = new ProxyContext(document.NativeDefinition, document.Definition, document.Templates, document.SettingsRepository);
                // ScriptIde resolves the target project from the definition on each access, with
                // the document's project as fallback.
                var ide = new ScriptIde(solution, document);
                // No template proxies are given because the document was opened without templates.
                var api = new Api(DefinitionProxy.Create(document.Definition, context), DefinitionProxy.Create(document.NativeDefinition, context), new IDefinitionProxy[0], ide, false, false);

                var engine = Python.CreateEngine();
                var scope = engine.CreateScope();
                scope.SetVariable("api", api);
                // The script is taken from the shipped repository by its Id and run as the only
                // source, with api as its only variable.
                engine.CreateScriptSourceFromString(ScriptRepository.Scripts.Single(s => s.Id == "norrovio.CodeGeneration").Source).Execute(scope);

                // Namespace comes from the class's Namespace attribute, the base class is fully
                // qualified, and properties appear in file order; the empty last entry adds the
                // closing newline.
                var expected = string.Join(Environment.NewLine,
                    "namespace MySite.Content",
                    "{",
                    "    public class Article : Norrovio.Native.HierarchicalContent",
                    "    {",
                    "        public string Title { get; set; }",
                    "        public int Views { get; set; }",
                    "    }",
                    "}",
                    "");
                // The file path joins the project folder, the generation path split at its slash,
                // and the class name.
                Assert.Equal(expected, File.ReadAllText(Path.Combine(solutionFolder, "Model", "Generated", "Content", "Article.cs")));
                // Checks that the file was also added to the project, not only written to disk.
                Assert.True(solution.GetItem("Model", null).GetItem("Generated").GetItem("Content").Exists("Article.cs"));
                // Output is appended without line breaks, so only a substring check is possible.
                Assert.Contains("Code generation finished: 1 class(es)", ide.Output.ToString());
            }
        }

        /// <summary>
        /// The script side of the editor: output collected, the generation projects looked up by
        /// the names in the definition with the document's project as fallback.
        /// </summary>
        private class ScriptIde : IIde
        {
            /// <summary>
            /// Looked up by project name; the same solution the document was opened in.
            /// </summary>
            private readonly ISolution solution;
            /// <summary>
            /// Read on every property access so the current generation project names are used.
            /// </summary>
            private readonly Document document;

            public ScriptIde(ISolution solution, Document document)
            {
                this.solution = solution;
                this.document = document;
            }

            public StringBuilder Output { get; } = new StringBuilder();

            /// <summary>
            /// Messages are appended with no separator.
            /// </summary>
            void IIde.Output(string message) { Output.Append(message); }
            /// <summary>
            /// Throws so a script that tries to show a message or ask a question fails the test.
            /// </summary>
            public void ShowMessageBox(string message) { throw new NotSupportedException(); }
            public bool Ask(string message) { throw new NotSupportedException(); }
            public void ShowProgressWindow() { }
            public void SetProgress(string task, int progress) { }
            public void HideProgressWindow() { }
            public ISolution Solution { get { return solution; } }
            /// <summary>
            /// Each property passes the stored project name with the document's project as
            /// fallback, for when the name does not match a project.
            /// </summary>
            public IProject CoreServerProject { get { return solution.GetItem(document.Definition.CoreServerProject.Value, document.Project); } }
            public IProject ControllerGenerationProject { get { return solution.GetItem(document.Definition.ControllerGenerationProject.Value, document.Project); } }
            public IProject CoreModelGenerationProject { get { return solution.GetItem(document.Definition.CoreModelGenerationProject.Value, document.Project); } }
            public IProject APIModelGenerationProject { get { return solution.GetItem(document.Definition.APIModelGenerationProject.Value, document.Project); } }
            public IProject TypeScriptGenerationProject { get { return solution.GetItem(document.Definition.TypeScriptGenerationProject.Value, document.Project); } }
        }
    }
}
