/*
 * View model for editing a PropertyClass. Scalar properties such as ClassName, BaseClass,
 * Namespace and Name write straight into the property class and raise PropertyChanged; ClassName
 * also tells the dispatcher the tree item changed. The five templates are instead copied into
 * AvalonEdit TextDocuments, and edits reach the property class only when the matching *Changed
 * method runs, which the code-behind calls on focus loss. Those methods do nothing while the class
 * is read-only. Namespaces offers the namespaces already used by content classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public class PropertyClassEditorViewModel : BaseViewModel
    {
        #region Member variables

        private PropertyClass propertyClass;
        private GlobalizationProxy globalizationProxy;
        private TextDocument templateDocument;
        private TextDocument templateAPIDocument;
        private TextDocument templateTypeScriptDocument;
        private TextDocument interfaceTemplateDocument;
        private TextDocument oDataTemplateDocument;
        /// <summary>
        /// Computed once in the constructor, so namespaces added later do not appear until a new
        /// view model is created.
        /// </summary>
        private List<string> namespaces;

        #endregion

        #region Constructors

        public PropertyClassEditorViewModel(object newPropertyClass, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            // A null argument is rejected first; any non-PropertyClass argument then raises
            // ArgumentException.
            ObjectHelper.CheckNotNull(newPropertyClass, "newPropertyClass");
            if (!(newPropertyClass is PropertyClass))
                throw new ArgumentException("newPropertyClass");

            propertyClass = newPropertyClass as PropertyClass;
            globalizationProxy = new GlobalizationProxy(propertyClass.Globalization);
            // A null template starts as empty text, so committing an untouched document later
            // stores "" rather than null.
            templateDocument = new TextDocument(propertyClass.Template.Value ?? "");
            templateAPIDocument = new TextDocument(propertyClass.TemplateAPI.Value ?? "");
            templateTypeScriptDocument = new TextDocument(propertyClass.TemplateTypeScript.Value ?? "");
            interfaceTemplateDocument = new TextDocument(propertyClass.InterfaceTemplate.Value ?? "");
            oDataTemplateDocument = new TextDocument(propertyClass.ODataTemplate.Value ?? "");

            // Skips null classes and blank namespaces, removes duplicates and sorts with the
            // default string comparer. For example, namespaces "B", "A", "B" and " " give ["A",
            // "B"].
            namespaces = editorDispatcher.GetContentClasses()
            .Where(cc => cc != null && !string.IsNullOrWhiteSpace(cc.Namespace.Value))
            .Select(cc => cc.Namespace.Value)
            .Distinct()
            .OrderBy(n => n)
            .ToList();
        }

        #endregion

        #region Action methods

        /// <summary>
        /// When read-only, the document may still show typed text while the stored template stays
        /// unchanged. The other four *Changed methods follow the same rule for their own template.
        /// </summary>
        public void TemplateSourceChanged()
        {
            if (!ReadOnly)
                propertyClass.Template.Value = templateDocument.Text;
        }

        public void TemplateAPISourceChanged()
        {
            if (!ReadOnly)
                propertyClass.TemplateAPI.Value = templateAPIDocument.Text;
        }

        public void TemplateTypeScriptSourceChanged()
        {
            if (!ReadOnly)
                propertyClass.TemplateTypeScript.Value = templateTypeScriptDocument.Text;
        }

        public void InterfaceTemplateChanged()
        {
            if (!ReadOnly)
                propertyClass.InterfaceTemplate.Value = interfaceTemplateDocument.Text;
        }

        public void ODataTemplateChanged()
        {
            if (!ReadOnly)
                propertyClass.ODataTemplate.Value = oDataTemplateDocument.Text;
        }

        #endregion

        #region Exposed properties

        /// <summary>
        /// Reads IsReadOnly from the class metadata taken as DefinitionMetadata; ReadOnly is simply
        /// its negation.
        /// </summary>
        public bool CanEdit { get { return !(propertyClass.Metadata as DefinitionMetadata).IsReadOnly; } }

        public bool ReadOnly { get { return !CanEdit; } }

        public string ClassName
        {
            get { return propertyClass.ClassName.Value; }
            // Besides raising PropertyChanged, this notifies the dispatcher so the tree item for
            // this class can update.
            set { propertyClass.ClassName.Value = value; this.OnPropertyChanged("ClassName"); editorDispatcher.NotifyTreeStructureItemChanged(propertyClass); }
        }

        public GlobalizationProxy Globalization { get { return globalizationProxy; } }

        public PropertyBaseClassTypes BaseClass
        {
            get { return propertyClass.BaseClass.Value; }
            set { propertyClass.BaseClass.Value = value; this.OnPropertyChanged("BaseClass"); }
        }

        public string Namespace
        {
            get { return propertyClass.Namespace.Value; }
            set { propertyClass.Namespace.Value = value; this.OnPropertyChanged("Namespace"); }
        }

        public IEnumerable<string> Namespaces { get { return namespaces; } }

        public string Name
        {
            get { return propertyClass.Name.Value; }
            set { propertyClass.Name.Value = value; this.OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Replacing the document does not touch the property class. TemplateSourceChanged later
        /// reads whichever document is current at that moment.
        /// </summary>
        public TextDocument Template
        {
            get { return templateDocument; }
            set { templateDocument = value; this.OnPropertyChanged("Template"); }
        }

        public TextDocument TemplateAPI
        {
            get { return templateAPIDocument; }
            set { templateAPIDocument = value; this.OnPropertyChanged("TemplateAPI"); }
        }

        public TextDocument TemplateTypeScript
        {
            get { return templateTypeScriptDocument; }
            set { templateTypeScriptDocument = value; this.OnPropertyChanged("TemplateTypeScript"); }
        }

        public TextDocument InterfaceTemplate
        {
            get { return interfaceTemplateDocument; }
            set { interfaceTemplateDocument = value; this.OnPropertyChanged("InterfaceTemplate"); }
        }

        public TextDocument ODataTemplate
        {
            get { return oDataTemplateDocument; }
            set { oDataTemplateDocument = value; this.OnPropertyChanged("ODataTemplate"); }
        }

        public string Guid { get { return propertyClass.Guid.Value.ToString(); } }

        /// <summary>
        /// IsEditing in the editor compares against this reference.
        /// </summary>
        public override BaseObject EditedObject { get { return propertyClass; } }

        #endregion
    }
}
