/*
 * Exposes one ontology Relation to the editor view. The constructor builds, once, the list of
 * selectable content classes shared by the child and parent reference proxies, plus a sorted list
 * of existing namespaces. Most setters pass values straight through and raise PropertyChanged.
 * Renaming the class also updates the table name while it still matches the generated default, and
 * notifies the dispatcher of a tree change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.Utils.Helpers;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class RelationEditorViewModel : BaseViewModel
    {
        private Relation relation;
        /// <summary>
        /// Snapshot taken at construction; classes added later are not offered until a new view
        /// model is created.
        /// </summary>
        private IEnumerable<ContentClassInfo> availableClasses;
        private ClassReferenceCollectionProxy children;
        private ClassReferenceCollectionProxy parents;
        /// <summary>
        /// Also a construction-time snapshot.
        /// </summary>
        private List<string> namespaces; 


        private void SetClassName(string value)
        {
            // The default is derived from the old class name, so this must run before the new name
            // is stored. If it ran after, the comparison would use the new name.
            var previouslyGeneratedTableName = NameHelper.CamelCaseToSnakeCase(relation.ClassName.Value, "", "rel");
            // A table name that still equals the old default is regenerated from the new class
            // name; one the user has edited is left unchanged.
            if (TableName == previouslyGeneratedTableName)
            {
                // This goes through the TableName setter, so that change is announced too.
                TableName = NameHelper.CamelCaseToSnakeCase(value, "", "rel");
            }
            relation.ClassName.Value = value;
            OnPropertyChanged("ClassName");
            editorDispatcher.NotifyTreeStructureItemChanged(relation);
        }

        /// <summary>
        /// As with the definition editor, the argument is typed object and checked at run time;
        /// null or a non-Relation value throws.
        /// </summary>
        public RelationEditorViewModel(object newRelation, IEditorDispatcher dispatcher) : base(dispatcher)
        {
            ObjectHelper.CheckNotNull(newRelation, "newRelation");
            if (!(newRelation is Relation))
            {
                throw new ArgumentException("newRelation");
            }
            relation = newRelation as Relation;
            // Only content classes of type ContentClass are offered, sorted with
            // ContentClassInfo.Comparer. ToList builds the list once, so both proxies below share
            // the same instance.
            availableClasses = editorDispatcher
                .GetContentClasses()
                .Where(c => c.ClassType.Value == ContentClassTypes.ContentClass)
                .Select(c => new ContentClassInfo(c))
                .OrderBy(c => c, ContentClassInfo.Comparer)
                .ToList();

            // Each proxy wraps the relation's own child or parent reference collection, so edits
            // made through it change the relation directly.
            children = new ClassReferenceCollectionProxy(relation.ClassGuidChildren, availableClasses);
            parents = new ClassReferenceCollectionProxy(relation.ClassGuidParents, availableClasses);

            // Unlike availableClasses, this scans content classes of every type. It skips null
            // entries and blank namespaces, removes duplicates, and sorts with the default string
            // comparer.
            namespaces = editorDispatcher.GetContentClasses()
                .Where(cc => cc != null && !string.IsNullOrWhiteSpace(cc.Namespace.Value))
                .Select(cc => cc.Namespace.Value)
                .Distinct()
                .OrderBy(n => n)
                .ToList();
        }
        public bool CanEdit
        {
            // Requires Metadata to be a DefinitionMetadata; any other type makes the as-cast null,
            // and reading IsReadOnly throws.
            get { return !(relation.Metadata as DefinitionMetadata).IsReadOnly; }
        }

        public Globalization Globalization
        {
            get { return relation.Globalization; }
        }

        public string ClassName
        {
            get { return relation.ClassName.Value; }
            // All renaming goes through SetClassName so the table name and the tree stay in step.
            set { SetClassName(value); }
        }

        public ClassReferenceCollectionProxy Children
        {
            get { return children; }
        }

        public ClassReferenceCollectionProxy Parents
        {
            get { return parents; }
        }

        public bool ChildByCulture
        {
            // The view-model name differs from the underlying field, ChildByCult.
            get { return relation.ChildByCult.Value; }
            set
            {
                relation.ChildByCult.Value = value;
                OnPropertyChanged("ChildByCulture");
            }
        }

        public bool ParentByCulture
        {
            get { return relation.ParentByCult.Value; }
            set
            {
                relation.ParentByCult.Value = value;
                OnPropertyChanged("ParentByCulture");
            }
        }

        public bool ChildByRev
        {
            get { return relation.ChildByRev.Value; }
            set
            {
                relation.ChildByRev.Value = value;
                OnPropertyChanged("ChildByRev");
            }
        }

        public bool ParentByRev
        {
            get { return relation.ParentByRev.Value; }
            set
            {
                relation.ParentByRev.Value = value;
                OnPropertyChanged("ParentByRev");
            }
        }

        public bool DisallowLoops
        {
            get { return relation.DisallowLoops.Value; }
            set
            {
                relation.DisallowLoops.Value = value;
                OnPropertyChanged("DisallowLoops");
            }
        }

        public bool IsSymmetric
        {
            get { return relation.IsSymmetric.Value; }
            set
            {
                relation.IsSymmetric.Value = value;
                OnPropertyChanged("IsSymmetric");
            }
        }

        public string NameChildren
        {
            get { return relation.NameChildren.Value; }
            set
            {
                relation.NameChildren.Value = value;
                OnPropertyChanged("NameChildren");
            }
        }

        public string NameParents
        {
            get { return relation.NameParents.Value; }
            set
            {
                relation.NameParents.Value = value;
                OnPropertyChanged("NameParents");
            }
        }

        public RelationTypes RelationType
        {
            get { return relation.RelationType.Value; }
            set
            {
                relation.RelationType.Value = value;
                OnPropertyChanged("RelationType");
            }
        }          

        /// <summary>
        /// Free text: a value need not be one of the entries in Namespaces.
        /// </summary>
        public string Namespace
        {
            get { return relation.Namespace.Value; }
            set
            {
                relation.Namespace.Value = value;
                OnPropertyChanged("Namespace");
            }
        }

        public IEnumerable<string> Namespaces
        {
            get { return namespaces; }
        }

        public string TableName
        {
            get { return relation.TableName.Value; }
            set
            {
                // Stored as given. SetClassName later regenerates it only while it still equals
                // the default derived from the current class name.
                relation.TableName.Value = value;
                OnPropertyChanged("TableName");
            }
        }

        public string Guid
        {
            // Read-only; the identifier cannot be changed from the view.
            get { return relation.Guid.Value.ToString(); }
        }

        /// <summary>
        /// Returns the instance passed to the constructor, for reference comparison by the hosting
        /// editor.
        /// </summary>
        public override Base.Ontology.BaseObject EditedObject
        {
            get { return relation; }
        }

       
    }
}
