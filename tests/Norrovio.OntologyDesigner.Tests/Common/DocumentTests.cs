/*
 * Opens a Document from the four files written by OntologyFiles and checks that references between
 * the document, the template and the native definition resolve. The shared Open helper passes the
 * template file as the only template, and a TestHost as the project. The other tests check the two
 * exceptions thrown for a bad native file and that an empty document file opens as a new document
 * while the native definition still comes from its file.
 */
using System;
using System.Linq;
using Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Common
{
    public class DocumentTests
    {
        /// <summary>
        /// The constructor takes the document path, the template paths, the native path, the
        /// settings path and the project, in that order.
        /// </summary>
        private static Document Open(OntologyFiles files, string document)
        {
            return new Document(files[document], new[] { files["template.definition"] }, files["native.definition"], files["settings.xml"], new TestHost());
        }

        [Fact]
        public void OpensADocumentAndResolvesReferencesAcrossTheDefinitions()
        {
            using (var files = new OntologyFiles())
            using (var document = Open(files, "site.definition"))
            {
                // Article inherits News inside the same document, so this single document holds
                // both a local and a cross-definition inheritance.
                var news = document.Definition.ContentClasses.Single(c => c.ClassName.Value == "News");
                var page = document.Templates.Single().ContentClasses.Single();
                var root = document.NativeDefinition.ContentClasses.Single();

                Assert.Same(page, news.InheritGuid.Value);
                Assert.Same(root, page.InheritGuid.Value);
                // Article is listed before News in the file, so this link needs resolution that
                // does not depend on file order.
                Assert.Same(news, document.Definition.ContentClasses.Single(c => c.ClassName.Value == "Article").InheritGuid.Value);
                Assert.Same(document.NativeDefinition.PropertyClasses.Single(), news.Properties.Single().PropertyClassGuid.Value);
                // The settings file declares a description for ContentClass, so the provider
                // returns a result for that type.
                Assert.NotNull(document.SettingsRepository.ContentClassSettingsProvider.GetInfos(ContentClassTypes.ContentClass));
            }
        }

        [Fact]
        public void RefusesAMissingNativeFileAndANativeFileOfAnotherType()
        {
            using (var files = new OntologyFiles())
            {
                var host = new TestHost();
                // The native path here names a file that was never written; the settings path is
                // null in both cases.
                var ex = Assert.Throws<InvalidOperationException>(() => new Document(files["site.definition"], new string[0], files["missing.definition"], null, host));
                Assert.Equal("Native definition file is missing!", ex.Message);

                // A template file has the wrong Type for a native definition and is refused by
                // type, not by content.
                ex = Assert.Throws<InvalidOperationException>(() => new Document(files["site.definition"], new string[0], files["template.definition"], null, host));
                Assert.Equal("Cannot load native definition: invalid type!", ex.Message);
            }
        }

        [Fact]
        public void AnEmptyDocumentFileOpensAsANewDocument()
        {
            using (var files = new OntologyFiles())
            {
                // Empty text, not a missing file: the constructor treats it as a new document.
                files.Write("new.definition", "");
                using (var document = Open(files, "new.definition"))
                {
                    // A new document is named MySite and starts with no content classes.
                    Assert.Equal("MySite", document.Definition.Name.Value);
                    Assert.Equal(0, document.Definition.ContentClasses.Count);
                    // The native definition is still read from native.definition, not created
                    // fresh.
                    Assert.Equal("HierarchicalContent", document.NativeDefinition.ContentClasses.Single().ClassName.Value);
                }
            }
        }
    }
}
