/*
 * Shows a RelationChange without editing it. The constructor hands the change and its changed
 * relation to the base view model. It copies the relation's child and parent class references into
 * proxy lists. Every other property reads straight through to the changed relation or the change.
 */
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class RelationChangeEditorViewModel : BaseChangeViewModel
    {
        /// <summary>
        /// Holds the edited change; every property reads through it.
        /// </summary>
        private RelationChange change;
        /// <summary>
        /// The child list is built once in the constructor and never rebuilt.
        /// </summary>
        private IEnumerable<ClassReferenceProxy> children;
        private IEnumerable<ClassReferenceProxy> parents;

        public RelationChangeEditorViewModel(object item, IEditorDispatcher dispatcher)
            : base(item as RelationChange, (item as RelationChange).ChangedRelation.Value, dispatcher)
        {
            if (!(item is RelationChange))
            {
                throw new ArgumentException("item");
            }
            change = item as RelationChange;
            // ToList builds the proxies once, so later edits to the relation's class lists do not
            // show here.
            children = change.ChangedRelation.Value.ClassGuidChildren.Select(r => new ClassReferenceProxy(r)).ToList();
            parents = change.ChangedRelation.Value.ClassGuidParents.Select(r => new ClassReferenceProxy(r)).ToList();
        }

        public string ClassName
        {
            get
            {
                return change.ChangedRelation.Value.ClassName.Value;
            }
        }
        public string Namespace
        {
            get
            {
                return change.ChangedRelation.Value.Namespace.Value;
            }
        }
        public string TableName
        {
            get
            {
                return change.ChangedRelation.Value.TableName.Value;
            }
        }
        /// <summary>
        /// Reads the relation's ChildByCult flag; ParentByCulture below does the same with
        /// ParentByCult.
        /// </summary>
        public bool ChildByCulture
        {
            get
            {
                return change.ChangedRelation.Value.ChildByCult.Value;
            }
        }
        public bool ParentByCulture
        {
            get
            {
                return change.ChangedRelation.Value.ParentByCult.Value;
            }
        }
        public bool ChildByRev
        {
            get
            {
                return change.ChangedRelation.Value.ChildByRev.Value;
            }
        }
        public bool ParentByRev
        {
            get
            {
                return change.ChangedRelation.Value.ParentByRev.Value;
            }
        }
        public bool DisallowLoops
        {
            get
            {
                return change.ChangedRelation.Value.DisallowLoops.Value;
            }
        }
        public bool IsSymmetric
        {
            get
            {
                return change.ChangedRelation.Value.IsSymmetric.Value;
            }
        }
        /// <summary>
        /// The relation's name for its children; NameParents below gives the name for its parents.
        /// </summary>
        public string NameChildren
        {
            get
            {
                return change.ChangedRelation.Value.NameChildren.Value;
            }
        }
        public string NameParents
        {
            get
            {
                return change.ChangedRelation.Value.NameParents.Value;
            }
        }
        public RelationTypes RelationType
        {
            get
            {
                return change.ChangedRelation.Value.RelationType.Value;
            }
        }
        /// <summary>
        /// Returns the same list on each call, so bindings keep the same proxy objects.
        /// </summary>
        public IEnumerable<ClassReferenceProxy> Children
        {
            get
            {
                return children;
            }
        }
        public IEnumerable<ClassReferenceProxy> Parents
        {
            get
            {
                return parents;
            }
        }
        /// <summary>
        /// Comes from the change itself, not from the changed relation.
        /// </summary>
        public Globalization Globalization
        {
            get
            {
                return change.Globalization;
            }
        }
        /// <summary>
        /// The identifier of the changed relation, not of the change, written in Guid's default
        /// string form.
        /// </summary>
        public string Guid
        {
            get
            {
                return change.ChangedRelation.Value.Guid.Value.ToString();
            }
        }


        /// <summary>
        /// Returns the change, not the relation, so editors match this view against the change
        /// item.
        /// </summary>
        public override BaseObject EditedObject
        {
            get
            {
                return change;
            }
        }
    }
}
