/*
 * Forms one node of the structure tree: each node owns an observable list of children, a filtered
 * and optionally sorted view over that list for display, and a link to its parent. AddChild and
 * RemoveChild keep lists and parent links in step, and the parent link is what removes an item
 * from its old list. Setting FilteringState flags the parent through ChildrenChanged, and
 * RefreshChildren then walks down and re-applies only flagged views. Lookup and flattening helpers
 * walk the children recursively in pre-order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree
{
    public abstract class StructureTreeBaseItem : INotifyPropertyChanged, IEnumerable<StructureTreeBaseItem>
    {
        private ObservableCollection<StructureTreeBaseItem> children;
        private bool childrenChanged;
        private string contextMenuResourceKey;
        private FilteringState filteringState;
        private string iconResourceKey;
        private StructureTreeBaseItem parent;
        private bool sortChildren;
        private ICollectionView visibleChildren;

        public StructureTreeBaseItem(string newIconResourceKey, bool newSortChildren = false)
        {
            contextMenuResourceKey = string.Empty;
            sortChildren = newSortChildren;
            iconResourceKey = newIconResourceKey;
            parent = null;
            filteringState = FilteringState.Displayed;
            childrenChanged = false;

            children = new ObservableCollection<StructureTreeBaseItem>();
            // GetDefaultView gives the view every binding to this collection shares, so the filter
            // and sort set here are what the tree shows; each node has its own collection and so
            // its own view.
            visibleChildren = CollectionViewSource.GetDefaultView(children);

            if (visibleChildren.CanFilter) {
                // Only Hidden children are dropped; Displayed and NotApplicable ones stay visible.
                visibleChildren.Filter = item => (item as StructureTreeBaseItem).FilteringState != FilteringState.Hidden;
            }

            // Children sort by ItemType first, keeping each kind grouped, then by Name; both are
            // found by property name, so renaming those properties breaks the sort without an
            // error.
            if (sortChildren && visibleChildren.CanSort) {
                visibleChildren.SortDescriptions.Add(new SortDescription() { PropertyName = "ItemType", Direction = ListSortDirection.Ascending });
                visibleChildren.SortDescriptions.Add(new SortDescription() { PropertyName = "Name", Direction = ListSortDirection.Ascending });
            }
        }

        public abstract FilteringState MatchesFilter(StructureTreeFilterInfo info);

        /// <summary>
        /// Changing the parent first takes this item out of its old parent's children, so one
        /// AddChild call moves an item; passing the current parent again does nothing.
        /// </summary>
        private void SetParent(StructureTreeBaseItem newParent)
        {
            if (parent != newParent) {
                if (parent != null) {
                    parent.NotifyChildRemoved(this);
                }

                parent = newParent;
            }
        }

        private void NotifyChildRemoved(StructureTreeBaseItem child)
        {
            children.Remove(child);
            RefreshChildren();
        }

        IEnumerator<StructureTreeBaseItem> IEnumerable<StructureTreeBaseItem>.GetEnumerator()
        {
            return children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return children.GetEnumerator();
        }

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The item joins this list before SetParent detaches it from its previous parent, so
        /// during a move it is never in no list.
        /// </summary>
        public void AddChild(StructureTreeBaseItem item)
        {
            children.Add(item);
            item.SetParent(this);
        }

        /// <summary>
        /// Depth-first pre-order search over all children, hidden ones included; the first item
        /// whose Data equals data by == is returned, and folders are searched through but never
        /// match.
        /// </summary>
        public StructureTreeBaseItem FindItem(BaseObject data)
        {
            if (this is StructureTreeItem && (this as StructureTreeItem).Data == data) {
                return this;
            }

            foreach (StructureTreeBaseItem child in children) {
                StructureTreeBaseItem found = child.FindItem(data);
                if (found != null) {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// The type must be a proper subclass of StructureTreeFolder or ArgumentException is
        /// thrown; nodes match only by exact type, so a derived folder is not found by its base
        /// type.
        /// </summary>
        public StructureTreeBaseItem FindFolder(Type folderType)
        {
            if (!folderType.IsSubclassOf(typeof(StructureTreeFolder))) {
                throw new ArgumentException("folderType");
            }

            if (GetType() == folderType) {
                return this;
            }

            foreach (StructureTreeBaseItem child in children) {
                StructureTreeBaseItem found = child.FindFolder(folderType);
                if (found != null) {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Flattens every descendant in pre-order without this node: A holding B (which holds C)
        /// and D gives B, C, D.
        /// </summary>
        public IEnumerable<StructureTreeBaseItem> GetAllChildren()
        {
            List<StructureTreeBaseItem> all = new List<StructureTreeBaseItem>();

            foreach (StructureTreeBaseItem child in children) {
                all.Add(child);
                all.AddRange(child.GetAllChildren());
            }

            return all;
        }

        /// <summary>
        /// Same walk through the views, so the result is filtered and sorted, and a hidden child's
        /// whole subtree is left out.
        /// </summary>
        public IEnumerable<StructureTreeBaseItem> GetVisibleChildren()
        {
            List<StructureTreeBaseItem> all = new List<StructureTreeBaseItem>();

            foreach (StructureTreeBaseItem child in VisibleChildren.OfType<StructureTreeBaseItem>()) {
                all.Add(child);
                all.AddRange(child.GetVisibleChildren());
            }

            return all;
        }

        /// <summary>
        /// Nearest parent first, root last; empty for a root.
        /// </summary>
        public IEnumerable<StructureTreeBaseItem> GetAncestors()
        {
            List<StructureTreeBaseItem> ancestors = new List<StructureTreeBaseItem>();

            for (StructureTreeBaseItem ancestor = Parent; ancestor != null; ancestor = ancestor.Parent) {
                ancestors.Add(ancestor);
            }

            return ancestors;
        }

        /// <summary>
        /// Indexes refer to the full children list, not the view; with sorting on, the view keeps
        /// its sorted order.
        /// </summary>
        public void MoveChild(int oldIndex, int newIndex)
        {
            children.Move(oldIndex, newIndex);
            VisibleChildren.Refresh();
        }

        public virtual void NotifyChanged()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("IconResourceKey");
        }

        /// <summary>
        /// Re-applies this view only when ChildrenChanged is set, then recurses only into children
        /// currently visible.
        /// </summary>
        public void RefreshChildren()
        {
            if (ChildrenChanged) {
                VisibleChildren.Refresh();
            }

            foreach (object item in VisibleChildren) {
                (item as StructureTreeBaseItem).RefreshChildren();
            }
        }

        /// <summary>
        /// Detaching uses the item's own parent link, so it leaves whichever parent it records; if
        /// it is still in this list afterwards, links and lists disagree and an exception is
        /// thrown.
        /// </summary>
        public void RemoveChild(StructureTreeBaseItem item)
        {
            item.SetParent(null);

            if (children.Contains(item)) {
                throw new InvalidOperationException("Internal error: invalid child-parent relation!");
            }
        }

        public abstract ItemType ItemType { get; }
        public int Count { get { return children.Count; } }
        public bool ChildrenChanged
        {
            get { return childrenChanged; }
            set
            {
                childrenChanged = value;
                OnPropertyChanged("ChildrenChanged");
            }
        }
        public string ContextMenuResourceKey
        {
            get { return contextMenuResourceKey; }
            set
            {
                contextMenuResourceKey = value;
                OnPropertyChanged("ContextMenuResourceKey");
            }
        }
        public string IconResourceKey { get { return iconResourceKey; } }
        /// <summary>
        /// Only a real change notifies and flags the parent, so the next RefreshChildren re-filters
        /// the parent's view.
        /// </summary>
        public FilteringState FilteringState
        {
            get { return filteringState; }
            set
            {
                if (filteringState != value) {
                    filteringState = value;
                    OnPropertyChanged("FilteringState");

                    if (Parent != null) {
                        Parent.ChildrenChanged = true;
                    }
                }
            }
        }
        public StructureTreeBaseItem Parent { get { return parent; } }
        public abstract string Name { get; }
        public ICollectionView VisibleChildren { get { return visibleChildren; } }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
