/*
 * Bases tree nodes that stand for ontology objects, adding native and template flags and the name
 * match the filter uses.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree {
    public abstract class StructureTreeItem : StructureTreeBaseItem {
        private bool isNative;
        private bool isTemplate;

        public StructureTreeItem(bool newIsNative, bool newIsTemplate, string newIconResourceKey, bool sortChildren = true)
          : base(newIconResourceKey, sortChildren) {
            isNative = newIsNative;
            isTemplate = newIsTemplate;
        }

        /// <summary>
        /// Case-insensitive substring match, where a null or empty filter matches everything; a
        /// native item also needs ShowNative and a template item ShowTemplate. Example: Name
        /// "OrderLine" with filter "line" matches, but if IsNative is true and ShowNative false the
        /// result is Hidden.
        /// </summary>
        public override FilteringState MatchesFilter(StructureTreeFilterInfo info) {
            bool isMatching = string.IsNullOrEmpty(info.Filter) || Name.IndexOf(info.Filter, StringComparison.InvariantCultureIgnoreCase) != -1;
            bool isAllowed = (!IsNative || info.ShowNative) && (!IsTemplate || info.ShowTemplate);
            return (isMatching && isAllowed) ? FilteringState.Displayed : FilteringState.Hidden;
        }

        public override void NotifyChanged() {
            base.NotifyChanged();

            OnPropertyChanged("IsNative");
        }

        public bool IsNative
        {
            get { return isNative; }
            // These setters always raise PropertyChanged but do not re-run the filter.
            set
            {
                isNative = value;
                OnPropertyChanged("IsNative");
            }
        }
        public bool IsTemplate
        {
            get { return isTemplate; }
            set
            {
                isTemplate = value;
                OnPropertyChanged("IsTemplate");
            }
        }
        public override ItemType ItemType { get { return ItemType.Item; } }
        public abstract BaseObject Data { get; }
    }
}
