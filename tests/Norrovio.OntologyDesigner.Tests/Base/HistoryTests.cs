/*
 * Tests of undo on the document's history, using the TestDefinitions fixture, whose document holds
 * one content class "News" that inherits from the template's only class. Each test changes the
 * document and then calls the Undo helper one or more times. Undo takes back one history entry and
 * passes the resolvers of what it returned to the fixture, which ties restored references back to
 * live objects. The tests then check values, reference flags and the History list.
 */
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Base
{
    public class HistoryTests
    {
        /// <summary>
        /// Undo may return null items, so they are skipped; the resolvers of the rest are gathered
        /// into one list so the fixture resolves them all in a single call.
        /// </summary>
        private static void Undo(TestDefinitions d)
        {
            d.Resolve(d.Document.Undo().Where(c => c != null).SelectMany(c => c.Resolvers).ToList());
        }

        [Fact]
        public void UndoOfAValueChangeSetsTheOldValueBack()
        {
            using (var d = new TestDefinitions())
            {
                ContentClass news = d.Document.ContentClasses.Single();
                ContentClass page = d.Template.ContentClasses.Single();
                news.ClassName.Value = "Article";
                news.InheritGuid.Value = null;
                Assert.False(page.IsReferenced);

                // Two entries were recorded, and undo takes the newest first: the InheritGuid
                // change. That points News at the template class again, so the class counts as
                // referenced once more.
                Undo(d);
                Assert.Same(page, news.InheritGuid.Value);
                Assert.True(page.IsReferenced);
                Undo(d);
                Assert.Equal("News", news.ClassName.Value);
                // With both entries undone, nothing is left in the history.
                Assert.Empty(d.Document.History);
            }
        }

        [Fact]
        public void UndoOfAddAndRemoveBringsTheItemsBack()
        {
            using (var d = new TestDefinitions())
            {
                ContentClass news = d.Document.ContentClasses.Single();
                ContentClass page = d.Template.ContentClasses.Single();
                var added = new ContentClass(false);
                d.Document.ContentClasses.Add(added);
                // The rename is recorded between the Add and the Remove, so it is the second entry
                // to be undone.
                news.Properties[0].CodeName.Value = "Heading";
                d.Document.ContentClasses.Remove(news);
                // The removed class is disposed, so undo cannot put it back and must build a new
                // instance, as the NotSame check below shows.
                news.Dispose();
                Assert.False(page.IsReferenced);

                // The removed class comes back with its values and references at its old index.
                Undo(d);
                ContentClass restored = d.Document.ContentClasses[0];
                Assert.NotSame(news, restored);
                Assert.Equal("News", restored.ClassName.Value);
                Assert.Equal(news.Guid.Value, restored.Guid.Value);
                Assert.Same(page, restored.InheritGuid.Value);
                // References to the native property class and the template class are restored as
                // links to the live objects, not as copies.
                Assert.Same(d.Native.PropertyClasses.Single(), restored.Properties[0].PropertyClassGuid.Value);
                Assert.Equal("The title", restored.Properties[0].Globalization.Single().Description.Value);
                // The back reference is registered again too: the template class lists the new
                // instance's InheritGuid as its one referrer.
                Assert.Same(restored.InheritGuid, page.ReferencedByValues.Single());

                // Older entries find the new instance by its place.
                Undo(d);
                Assert.Equal("Title", restored.Properties[0].CodeName.Value);
                // The oldest entry is the Add: undoing it detaches and disposes the added class,
                // leaving only the restored one.
                Undo(d);
                Assert.Same(restored, d.Document.ContentClasses.Single());
                Assert.False(added.IsAttached);
                Assert.True(added.IsDisposed);
            }
        }

        [Fact]
        public void UndoOfAMoveMovesTheItemBack()
        {
            using (var d = new TestDefinitions())
            {
                Properties properties = d.Document.ContentClasses.Single().Properties;
                Property title = properties[0];
                properties.Move(0, 1);
                Assert.Same(title, properties[1]);

                // Undo moves the property from index 1 back to index 0.
                Undo(d);
                Assert.Same(title, properties[0]);
            }
        }

        [Fact]
        public void HistoryListsEntriesOldestFirstAndUndoTakesBackACompositeAsOne()
        {
            using (var d = new TestDefinitions())
            {
                ContentClass news = d.Document.ContentClasses.Single();
                news.TableName.Value = "news";
                d.Document.BeginCompositeHistory();
                var change = new ContentClassChange(false);
                d.Document.ContentClassChanges.Add(change);
                change.ChangedClass.Value = news;
                d.Document.EndCompositeHistory("<p>Added a change to class <b>News</b></p>");
                d.Document.BeginCompositeHistory();
                // An empty composite records no entry, as the two-item history below shows.
                d.Document.EndCompositeHistory("nothing");

                var history = d.Document.History.ToList();
                // A plain value change gets a generated description, while a composite keeps the
                // one passed to EndCompositeHistory.
                Assert.Equal(new[] { "<p>Changed <b>TableName</b> of <b>Content class News</b></p>", "<p>Added a change to class <b>News</b></p>" },
                    history.Select(h => h.Description));
                Assert.Same(news, ((ItemHistoryEntry)history[0]).BaseObject);
                Assert.IsNotType<ItemHistoryEntry>(history[1]);
                Assert.True(news.IsReferenced);

                // One undo takes back the whole composite, both the Add and the ChangedClass link,
                // so News is no longer referenced; the older TableName entry stays.
                Undo(d);
                Assert.Single(d.Document.ContentClassChanges);
                Assert.False(news.IsReferenced);
                Assert.Equal("news", news.TableName.Value);
            }
        }

        [Fact]
        public void ChangedFollowsChangesSaveAndUndo()
        {
            using (var d = new TestDefinitions())
            {
                Assert.False(d.Document.Changed);
                d.Document.ContentClasses.Single().ClassName.Value = "Article";
                Assert.True(d.Document.Changed);
                // Saving marks the current state as unchanged, and undoing past that point makes
                // the document changed again.
                d.Document.Save(d.PathOf("saved.definition"));
                Assert.False(d.Document.Changed);
                Undo(d);
                Assert.True(d.Document.Changed);
            }
        }
    }
}
