/*
 * Applies a name and native/template filter to a structure tree: every node's state is decided
 * bottom-up, then the views are refreshed.
 */
namespace Norrovio.OntologyDesigner.Common.StructureTree {
    public class StructureTreeFilterInfo {
        public StructureTreeFilterInfo(string newFilter, bool showNative, bool showTemplate) {
            Filter = newFilter;
            ShowNative = showNative;
            ShowTemplate = showTemplate;
        }

        public string Filter { get; private set; }
        public bool ShowNative { get; private set; }
        public bool ShowTemplate { get; private set; }
    }

    internal class StructureTreeFilter {
        /// <summary>
        /// Post-order: a node with any displayed child is Displayed whatever its own match,
        /// otherwise its MatchesFilter decides; the non-short-circuit |= still visits every child.
        /// </summary>
        private static FilteringState RecursiveApply(StructureTreeBaseItem root, StructureTreeFilterInfo info) {
            bool hasChildDisplayed = false;
            foreach (StructureTreeBaseItem child in root) {
                hasChildDisplayed |= (RecursiveApply(child, info) == FilteringState.Displayed);
            }

            if (hasChildDisplayed) {
                root.FilteringState = FilteringState.Displayed;
            }
            else {
                root.FilteringState = root.MatchesFilter(info);
            }

            return root.FilteringState;
        }

        public static void Apply(StructureTreeBaseItem root, StructureTreeFilterInfo info) {
            RecursiveApply(root, info);
            // Refreshing only after all states are set lets each flagged view re-filter once.
            root.RefreshChildren();
        }
    }
}
