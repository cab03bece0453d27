/*
 * Shows a read-only view of a native relation. NativeRelationEditorViewModel takes a Relation and
 * builds proxies for its parent and child class references once, at construction. Every other
 * property passes straight through to the relation's Value fields, so those values are read only
 * when the view asks for them. The only action is CreateChangeCommand, which asks the editor
 * dispatcher for a change object derived from the relation and opens it in its own editor.
 * NativeRelationEditor is the view half and only loads its markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class NativeRelationEditor : BaseEditor
    {
        public NativeRelationEditor()
        {
            InitializeComponent();
        }
    }

    public class NativeRelationEditorViewModel : BaseViewModel
    {
        #region Fields

        private Relation nativeRelation;
        private IEnumerable<ClassReferenceProxy> children;
        private IEnumerable<ClassReferenceProxy> parents;
        #endregion

        #region Private helpers

        /// <summary>
        /// The native relation itself is not edited: the dispatcher builds a separate change object
        /// for it, and that result, not nativeRelation, is what gets opened.
        /// </summary>
        private void DoCreateChange()
        {
            var changedRelation = editorDispatcher.CreateChangeFor(nativeRelation);
            editorDispatcher.OpenItem(changedRelation);
        }

        #endregion

        public NativeRelationEditorViewModel(object nativeRelation, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            ObjectHelper.CheckNotNull(nativeRelation, "nativeRelation");
            // Any non-null object other than a Relation is rejected with ArgumentException, so
            // every member below can rely on nativeRelation being a Relation.
            if (!(nativeRelation is Relation))
                throw new ArgumentException("nativeRelation");

            this.nativeRelation = (nativeRelation as Relation);
            // ToList builds the proxies here, so Children and Parents return the same proxy
            // instances on every read and do not follow later changes to the relation's GUID
            // lists.
            this.children = this.nativeRelation.ClassGuidChildren.Select(r => new ClassReferenceProxy(r)).ToList();
            this.parents = this.nativeRelation.ClassGuidParents.Select(r => new ClassReferenceProxy(r)).ToList();

            CreateChangeCommand = new SimpleCommand(obj => DoCreateChange());
        }

        #region Properties

        public string ClassName { get { return this.nativeRelation.ClassName.Value; } }
        public string Namespace { get { return this.nativeRelation.Namespace.Value; } }
        public string TableName { get { return this.nativeRelation.TableName.Value; } }
        public bool ChildByCulture { get { return this.nativeRelation.ChildByCult.Value; } }
        public bool ParentByCulture { get { return this.nativeRelation.ParentByCult.Value; } }
        public bool ChildByRev { get { return this.nativeRelation.ChildByRev.Value; } }
        public bool ParentByRev { get { return this.nativeRelation.ParentByRev.Value; } }
        public bool DisallowLoops { get { return this.nativeRelation.DisallowLoops.Value; } }
        public bool IsSymmetric { get { return this.nativeRelation.IsSymmetric.Value; } }
        public string NameChildren { get { return this.nativeRelation.NameChildren.Value; } }
        public string NameParents { get { return this.nativeRelation.NameParents.Value; } }
        public RelationTypes RelationType { get { return this.nativeRelation.RelationType.Value; } }
        public IEnumerable<ClassReferenceProxy> Children { get { return this.children; } }
        public IEnumerable<ClassReferenceProxy> Parents { get { return this.parents; } }
        public Globalization Globalization { get { return nativeRelation.Globalization; } }
        public ICommand CreateChangeCommand { get; private set; }

        public string NativeText
        {
            get
            {
                var metadata = (nativeRelation.Metadata as DefinitionMetadata);
                // Native wins over template: metadata marked both native and template gets the
                // native sentence, and metadata that is neither yields null.
                if (metadata.IsNative)
                    return "<p>This relation is native.</p>";
                else if (metadata.IsTemplate)
                    return StringHelper.FillWith("<p>This relation belongs to template <b>{0}</b>.</p>",
                            metadata.DefinitionName);
                return null;
            }
        }

        public string Guid { get { return nativeRelation.Guid.ToString(); } }

        public override BaseObject EditedObject
        {
            get { return this.nativeRelation; }
        }
        #endregion
    }
}
