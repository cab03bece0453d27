/*
 * Exposes one ontology Definition to the editor view through bindable properties. Each setter
 * writes straight into the definition's value holder and then raises PropertyChanged under the
 * same name. Name is the only setter that also notifies the dispatcher that a tree item changed.
 * The project list is read from the IDE solution on every access rather than cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.Utils.Helpers;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using System.Windows.Data;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class DefinitionEditorViewModel : BaseViewModel
    {

        /// <summary>
        /// Set once in the constructor and never replaced, so every property reads and writes this
        /// same instance.
        /// </summary>
        private Definition definition;
        /// <summary>
        /// Used only by Projects to enumerate the projects of the open solution.
        /// </summary>
        private readonly IIdeAccess ideAccess;

        /// <summary>
        /// The model argument is typed object and checked at run time. A null or non-Definition
        /// value throws before any property can be read.
        /// </summary>
        public DefinitionEditorViewModel(object newDefinition, IEditorDispatcher dispatcher, IIdeAccess ideAccess)
            : base(dispatcher)
        {
            // This check runs before the definition checks, so a null ideAccess is reported first
            // even when newDefinition is also invalid.
            if (ideAccess == null)
            {
                throw new ArgumentNullException("ideAccess");
            }
            this.ideAccess = ideAccess;

            ObjectHelper.CheckNotNull(newDefinition, "newDefinition");
            if (!(newDefinition is Definition))
            {
                throw new ArgumentException("definition");
            }
            definition = newDefinition as Definition;
        }

        public bool CanEdit
        {
            // This requires Metadata to be a DefinitionMetadata. With any other metadata the
            // as-cast gives null and reading IsReadOnly throws.
            get { return !(definition.Metadata as DefinitionMetadata).IsReadOnly; }
        }

        public string Name
        {
            get { return definition.Name.Value; }
            set
            {
                definition.Name.Value = value;
                OnPropertyChanged("Name");
                // Runs after the value is stored and PropertyChanged is raised, so anything that
                // reacts to the tree notification sees the new name.
                editorDispatcher.NotifyTreeStructureItemChanged(definition);
            }
        }

        public string Guid
        {
            // Read-only text form of the identifier; there is no setter, so the view cannot change
            // it.
            get { return definition.Guid.Value.ToString(); }
        }

        public string Build
        {
            get { return definition.Build.Value.ToString(); }
        }

        public string Type
        {
            get { return definition.Type.Value.ToString(); }
        }

        /// <summary>
        /// A new CollectionView is built on each get, so the list reflects the solution's projects
        /// at the moment the binding reads it.
        /// </summary>
        public CollectionView Projects
        {
            get
            {
                var projects = ideAccess.Solution.GetAll();
                // The leading empty string lets a selector offer a blank choice. For a solution
                // with projects A and B, the options are "", "A", "B", in the order the solution
                // returns them.
                List<string> projectOptions = new List<string>() { "" };
                projectOptions.AddRange(projects.Select(p => p.Name));
                return new CollectionView(projectOptions);
            }
        }

        /// <summary>
        /// Like the path and project properties below, this setter stores any string without
        /// validation, including empty or null.
        /// </summary>
        public string CoreServerProject
        {
            get { return definition.CoreServerProject.Value; }
            set
            {
                definition.CoreServerProject.Value = value;
                OnPropertyChanged("CoreServerProject");
            }
        }

        public string ControllerGenerationPath
        {
            get { return definition.ControllerGenerationPath.Value; }
            set
            {
                definition.ControllerGenerationPath.Value = value;
                OnPropertyChanged("ControllerGenerationPath");
            }
        }

        public string ControllerGenerationProject
        {
            get { return definition.ControllerGenerationProject.Value; }
            set
            {
                definition.ControllerGenerationProject.Value = value;
                OnPropertyChanged("ControllerGenerationProject");
            }
        }

        public string CoreModelGenerationPath
        {
            get { return definition.CoreModelGenerationPath.Value; }
            set
            {
                definition.CoreModelGenerationPath.Value = value;
                OnPropertyChanged("CoreModelGenerationPath");
            }
        }

        public string CoreModelGenerationProject
        {
            get { return definition.CoreModelGenerationProject.Value; }
            set
            {
                definition.CoreModelGenerationProject.Value = value;
                OnPropertyChanged("CoreModelGenerationProject");
            }
        }

        public string APIModelGenerationPath
        {
            get { return definition.APIModelGenerationPath.Value; }
            set
            {
                definition.APIModelGenerationPath.Value = value;
                OnPropertyChanged("APIModelGenerationPath");
            }
        }

        public string APIModelGenerationProject
        {
            get { return definition.APIModelGenerationProject.Value; }
            set
            {
                definition.APIModelGenerationProject.Value = value;
                OnPropertyChanged("APIModelGenerationProject");
            }
        }

        /// <summary>
        /// The only boolean among the generation settings; the TypeScript path and project values
        /// are kept whatever this flag holds.
        /// </summary>
        public bool GenerateTypescript
        {
            get { return definition.GenerateTypescript.Value; }
            set
            {
                definition.GenerateTypescript.Value = value;
                OnPropertyChanged("GenerateTypescript");
            }
        }

        public string TypeScriptGenerationPath
        {
            get { return definition.TypeScriptGenerationPath.Value; }
            set
            {
                definition.TypeScriptGenerationPath.Value = value;
                OnPropertyChanged("TypeScriptGenerationPath");
            }
        }

        public string TypeScriptGenerationProject
        {
            get { return definition.TypeScriptGenerationProject.Value; }
            set
            {
                definition.TypeScriptGenerationProject.Value = value;
                OnPropertyChanged("TypeScriptGenerationProject");
            }
        }

        /// <summary>
        /// Returns the instance passed to the constructor. DefinitionEditor.IsEditing compares
        /// against this by reference.
        /// </summary>
        public override Base.Ontology.BaseObject EditedObject
        {
            get { return definition; }
        }

    }
}
