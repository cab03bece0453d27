/*
 * Connects a Diagram to a DiagramEditorController and answers the controller's requests. The
 * constructor builds the controller over the diagram and the dispatcher's definitions, then
 * subscribes to its open-item and get-related events. Open requests go straight to the dispatcher.
 * Related-object queries are answered by scanning the property settings of every content class the
 * dispatcher returns. Removal notices from the editor host are turned into the matching controller
 * removal calls according to the object's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    // The collection type, not the namespace Norrovio.OntologyDesigner.Common.Properties.
    using Properties = Norrovio.OntologyDesigner.Specialized.Ontology.Properties;

    public partial class DiagramEditorViewModel : BaseViewModel
    {        
        private Diagram diagram;
        private DiagramEditorController controller;

        private void HandleRequestOpenItem(object sender, RequestOpenItemEventArgs args)
        {
            editorDispatcher.OpenItem(args.Object);
        }

        /// <summary>
        /// The objects that property settings link with the given class or relation, either way:
        /// the classes and relations that the class's own properties name in "ContentClasses",
        /// "InnerContentClasses" and "Relation", and the classes whose properties name the object.
        /// </summary>
        private IEnumerable<BaseObject> HandleGetRelated(object sender, RequestGetRelatedEventArgs args)
        {
            List<BaseObject> related = new List<BaseObject>();
            foreach (ContentClass contentClass in editorDispatcher.GetContentClasses())
            {
                foreach (Property property in contentClass.Properties)
                {
                    // Collects every object this property links under any of the three setting
                    // keys; for example, a property whose ContentClasses setting names class B and
                    // whose Relation setting names R yields [B, R].
                    List<BaseObject> targets = new[] { "ContentClasses", "InnerContentClasses", "Relation" }
                        .SelectMany(key => SettingsHelper.GetLinkedObjects(property, key)).ToList();

                    // Outgoing links are taken when the scanned class is the queried object;
                    // otherwise the class itself is added if any of its properties points at the
                    // queried object, so querying B in the example above returns the owner class
                    // A.
                    if (contentClass == args.Object) { related.AddRange(targets); }
                    else if (targets.Contains(args.Object)) { related.Add(contentClass); }
                }
            }
            // Drops the queried object, since a class whose property links to itself would
            // otherwise list itself, and removes duplicates, such as A added once for each of its
            // linking properties.
            return related.Where(o => o != args.Object).Distinct().ToList();
        }

        internal void AddToDiagram(BaseObject selectedData)
        {
            controller.AddToDiagram(selectedData);
        }

        public DiagramEditorViewModel(object newDiagram, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            Norrovio.Utils.Helpers.ObjectHelper.CheckNotNull(newDiagram, "newDiagram");
            if (!(newDiagram is Diagram)) { throw new ArgumentException("newDiagram"); }
            diagram = (newDiagram as Diagram);

            // The controller receives the full set of definitions from the dispatcher when it is
            // built.
            controller = new DiagramEditorController(diagram, editorDispatcher.GetDefinitions());  

            controller.RequestOpenItem += new RequestOpenItemDelegate(HandleRequestOpenItem);
            controller.RequestGetRelated += new RequestGetRelated(HandleGetRelated);
        }

        public override void NotifyRemovingItem(BaseObject obj)
        {
            // Objects of any other type are ignored.
            if (obj is ContentClass) { controller.NotifyRemovingObject(obj as ContentClass); }
            else if (obj is Relation) { controller.NotifyRemovingObject(obj as Relation); }
            else if (obj is Property)
            {
                // A property sits in a Properties collection whose parent is the owning class, so
                // two GetParent steps reach the ContentClass the controller needs.
                ContentClass ownerClass = BaseObjectHelper.GetParent(BaseObjectHelper.GetParent(obj as Property) as Properties) as ContentClass;
                controller.NotifyPropertyRemoving(ownerClass, obj as Property);
            }
        }   
     
        /// <summary>
        /// Same controller instance as Controller below, exposed through its interface.
        /// </summary>
        public IDiagramEditorController DiagramEditorController
        {
            get { return controller; }
        }

        public bool CanEdit
        {
            get { return !(diagram.Metadata as Specialized.Ontology.DefinitionMetadata).IsReadOnly; }
        }

        public string Name
        {
            get { return diagram.Name.Value; }
            set
            {
                diagram.Name.Value = value;
                OnPropertyChanged("Name");
                // Renaming is also reported to the dispatcher so the diagram's tree item can
                // refresh its label.
                editorDispatcher.NotifyTreeStructureItemChanged(diagram);
            }
        }

        public DiagramEditorController Controller { get { return controller; } }

        public override BaseObject EditedObject
        {
            get { return diagram; }
        }
    }
}
