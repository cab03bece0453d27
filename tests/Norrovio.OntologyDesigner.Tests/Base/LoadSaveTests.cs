/*
 * Checks that loading a definition file and running its resolvers builds linked object graphs, and
 * that saving writes them back unchanged. Every test except the round trip uses a TestDefinitions
 * fixture, which loads three definitions into a fresh temp folder and resolves them together. The
 * round trip saves the fixture's document, loads it into a fresh Definition without resolving, and
 * compares two successive saves byte for byte. The remaining tests check the back references kept
 * for inheritance and the refusal of edits on a definition constructed with true.
 */
using System;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Base
{
    public class LoadSaveTests
    {
        [Fact]
        public void ReferencesAcrossDocumentTemplateAndNativeAreResolved()
        {
            // Each test gets its own fixture, so no folder or loaded definition is shared between
            // tests.
            using (var d = new TestDefinitions())
            {
                ContentClass news = d.Document.ContentClasses.Single();
                ContentClass page = d.Template.ContentClasses.Single();
                ContentClass nativeBase = d.Native.ContentClasses.Single();
                // The document's News class inherits the template's Page class, which in turn
                // inherits the native Base class; both links only resolve because every resolver
                // runs after all three files are loaded.
                Assert.Same(page, news.InheritGuid.Value);
                Assert.Same(nativeBase, page.InheritGuid.Value);
                // Properties[0] is Title, whose PropertyClassGuid points into the native
                // definition rather than its own.
                Assert.Same(d.Native.PropertyClasses.Single(), news.Properties[0].PropertyClassGuid.Value);
                // A local resolver that needs the changed class resolved first.
                ContentClassChange change = d.Document.ContentClassChanges.Single();
                // The change's ChangeGuid attribute carries the native class Guid, so the change
                // resolves into another definition.
                Assert.Same(nativeBase, change.ChangedClass.Value);
                Assert.Same(nativeBase.Properties.Single(), change.PropertyChanges.Single().ChangedProperty.Value);
                Assert.Same(nativeBase, d.Document.Relations.Single().ClassGuidChildren.Single().ReferencedClass.Value);
                // The XML stores ClassType as the number 1, read back as
                // ContentClassTypes.ContentClass.
                Assert.Equal(ContentClassTypes.ContentClass, news.ClassType.Value);
                Assert.Equal(7, d.Document.Build.Value);
                // Body has no load element at all, so true here is the value used when nothing is
                // stored.
                Assert.True(news.Properties[1].LoadByDefault.Value);
                // The only source of false for Title is the bare text "false" inside its Property
                // element.
                Assert.False(news.Properties[0].LoadByDefault.Value);
                Assert.Equal("The title", news.Properties[0].Globalization.Single().Description.Value);
                // The CDATA section keeps "<a>" from being read as markup, and the C# "\n" in the
                // constant is a real newline that survives loading.
                Assert.Equal("print('<a>')\nprint(1)", ((EmbeddedScript)d.Document.Scripts.Single()).Source.Value);
                // The property's CodeName reports the definition that owns it, and the property
                // shares that definition's Metadata object.
                Assert.Same(d.Document, news.Properties[0].CodeName.GetDefinition());
                Assert.Same(d.Document.Metadata, news.Properties[0].Metadata);
            }
        }

        [Fact]
        public void SaveAndLoadAgainGivesTheSameContent()
        {
            using (var d = new TestDefinitions())
            {
                // Saving the resolved document first gives the text that the reloaded copy must
                // reproduce exactly.
                d.Document.Save(d.PathOf("saved.definition"));
                // False builds an editable definition, the same flag the fixture uses for its
                // Document.
                var reloaded = new Definition(false);
                var result = reloaded.Load(d.PathOf("saved.definition"));
                reloaded.Save(d.PathOf("saved2.definition"));

                // Identical texts show that a load followed by a save neither loses nor reorders
                // anything written by the first save.
                Assert.Equal(File.ReadAllText(d.PathOf("saved.definition")), File.ReadAllText(d.PathOf("saved2.definition")));
                ContentClass news = reloaded.ContentClasses.Single();
                Assert.Equal("News", news.ClassName.Value);
                Assert.False(news.Properties[0].LoadByDefault.Value);
                Assert.Equal("The title", news.Properties[0].Globalization.Single().Description.Value);
                // The LCID read back as 1033 comes from the first save, not from the fixture's XML
                // directly.
                Assert.Equal(1033, news.Properties[0].Globalization.Single().Lcid.Value);
                Assert.True(reloaded.Scripts.Single().Active.Value);
                Assert.Equal("print('<a>')\nprint(1)", ((EmbeddedScript)reloaded.Scripts.Single()).Source.Value);
                // Unresolved after loading, the references are saved from their stored Guids.
                Assert.Null(news.InheritGuid.Value);
                // The stored Guid still points at the template class even though nothing resolved
                // it in this definition.
                Assert.Contains("<InheritGuid>" + TestDefinitions.TemplateClass + "</InheritGuid>", File.ReadAllText(d.PathOf("saved2.definition")));
                // A global resolver queued after a local one still comes first.
                Assert.Equal(new[] { 0, 0, 0, 0, 1 }, result.Resolvers.Select(r => r.Priority).ToArray());
            }
        }

        /// <summary>
        /// Inheritance is tracked in both directions: the base class keeps the referring value in
        /// ReferencedByValues.
        /// </summary>
        [Fact]
        public void AClassAnotherClassInheritsFromIsReferenced()
        {
            using (var d = new TestDefinitions())
            {
                ContentClass page = d.Template.ContentClasses.Single();
                Assert.True(page.IsReferenced);
                // The referring value is the News class's InheritGuid itself, not a copy.
                Assert.Same(d.Document.ContentClasses.Single().InheritGuid, page.ReferencedByValues.Single());
                // Nothing inherits News, so it reports no reference.
                Assert.False(d.Document.ContentClasses.Single().IsReferenced);

                // Clearing the reference has to remove the back link straight away, with no
                // further resolve call.
                d.Document.ContentClasses.Single().InheritGuid.Value = null;
                Assert.False(page.IsReferenced);
            }
        }

        /// <summary>
        /// Native is constructed with true, and that flag makes both property setters and
        /// collection changes throw.
        /// </summary>
        [Fact]
        public void AReadOnlyDefinitionRefusesUserChanges()
        {
            using (var d = new TestDefinitions())
            {
                ContentClass nativeBase = d.Native.ContentClasses.Single();
                // A setter on a property of the read-only definition throws and leaves the value
                // as it was.
                Assert.Throws<InvalidOperationException>(() => nativeBase.ClassName.Value = "Other");
                // Adding to a collection of the read-only definition is refused in the same way.
                Assert.Throws<InvalidOperationException>(() => d.Native.ContentClasses.Add(new ContentClass(false)));
                Assert.Equal("Base", nativeBase.ClassName.Value);
                // Neither refused attempt marks the definition as changed.
                Assert.False(d.Native.Changed);
            }
        }
    }
}
