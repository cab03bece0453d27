/*
 * Tree folder for one namespace segment, labelled with that segment and shown with the namespace
 * icon. MatchesFilter returns Hidden whatever the filter holds, so the folder never matches a
 * filter by itself.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree.Folders
{
    public class NamespacePartTreeFolder: StructureTreeFolder
    {
        private string namespacePart;

        public NamespacePartTreeFolder(string namespacePart, bool sortChildren = true)
            : base(namespacePart, sortChildren, "NamespaceIcon")
        {
            this.namespacePart = namespacePart;
        }

        public override FilteringState MatchesFilter(StructureTreeFilterInfo info)
        {
            return FilteringState.Hidden;
        }

        public string NamespacePart
        {
            get
            {
                return namespacePart;
            }
        }
    }
}
