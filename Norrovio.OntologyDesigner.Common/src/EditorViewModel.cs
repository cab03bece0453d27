using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Common.Editors;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Verifier;
using Norrovio.Utils.Helpers;
using Norrovio.Utils.Wpf;
using System.Windows.Threading;
using Norrovio.OntologyDesigner.Common.StructureTree;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Common.StructureTree.Items;
using Norrovio.OntologyDesigner.Common.StructureTree.Folders;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Utils;
using System.Timers;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Norrovio.OntologyDesigner.Specialized.Scripts;
using System.IO;
using System.Diagnostics;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy;
using System.Reflection;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;
using Norrovio.OntologyDesigner.Specialized.Fixing;
using Microsoft.Win32;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using ObjectHelper = Norrovio.Utils.Helpers.ObjectHelper;

namespace Norrovio.OntologyDesigner.Common
{
    /// <summary>
    /// This class is the ViewModel of the OntologyDesigner program.
    /// </summary>
    internal class EditorViewModel : INotifyPropertyChanged, Editors.IEditorDispatcher, PythonAPI.IIde
    {
        /// <summary>
        /// Maximum allowed number of history items.
        /// </summary>
        private readonly int MAX_HISTORY_COUNT = 20;

        #region Python IDE implementation
        /// <summary>
        /// Outputs the string to the output window.
        /// </summary>
        /// <param name="message">String to be posted to output.</param>
        void IIde.Output(string message)
        {
            viewAccess.OutputString(message);
        }

        /// <summary>
        /// Shows a message box with the given message.
        /// </summary>
        /// <param name="message">Message to be displayed.</param>
        void IIde.ShowMessageBox(string message)
        {
            viewAccess.Show(message, "Ontology Designer - script", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Shows a yes/no message to the user and gets his answer.
        /// </summary>
        /// <param name="message">Message to get confirmation on.</param>
        /// <returns>True if user said yes, false otherwise.</returns>
        bool IIde.Ask(string message)
        {
            return viewAccess.Show(message, "Ontology Designer - script", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Shows a progress bar window.
        /// </summary>
        void IIde.ShowProgressWindow()
        {
            viewAccess.ShowProgressWindow();
        }

        /// <summary>
        /// Sets progress for the progress bar window.
        /// </summary>
        /// <param name="task">The task that is currently executed.</param>
        /// <param name="progress">The progress percentage of the task.</param>
        void IIde.SetProgress(string task, int progress)
        {
            viewAccess.SetProgress(task, progress);
        }

        /// <summary>
        /// Hides the progress bar window.
        /// </summary>
        void IIde.HideProgressWindow()
        {
            viewAccess.HideProgressWindow();
        }

        /// <summary>
        /// An ISolution interface to current solution object.
        /// </summary>
        ISolution IIde.Solution
        {
            get
            {
                return ideAccess.Solution;
            }
        }

        /// <summary>
        /// An IProject interface to current Core server project object.
        /// </summary>
        IProject IIde.CoreServerProject
        {
            get
            {
                // This and the other project getters need a loaded document. Each is looked up
                // from the definition's project setting, with the document's project passed along.
                return ideAccess.Solution.GetItem(Definition.CoreServerProject.Value, document.Project);
            }
        }

        /// <summary>
        /// An IProject interface to current Controller generation project object.
        /// </summary>
        IProject IIde.ControllerGenerationProject
        {
            get
            {
                return ideAccess.Solution.GetItem(Definition.ControllerGenerationProject.Value, document.Project);
            }
        }

        /// <summary>
        /// An IProject interface to current Core model generation project object.
        /// </summary>
        IProject IIde.CoreModelGenerationProject
        {
            get
            {
                return ideAccess.Solution.GetItem(Definition.CoreModelGenerationProject.Value, document.Project);
            }
        }

        /// <summary>
        /// An IProject interface to current API model generation project object.
        /// </summary>
        IProject IIde.APIModelGenerationProject
        {
            get
            {
                return ideAccess.Solution.GetItem(Definition.APIModelGenerationProject.Value, document.Project);
            }
        }

        /// <summary>
        /// An IProject interface to current TypeScript generation project object.
        /// </summary>
        IProject IIde.TypeScriptGenerationProject
        {
            get
            {
                return ideAccess.Solution.GetItem(Definition.TypeScriptGenerationProject.Value, document.Project);
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Current document.
        /// </summary>
        private Document document;

        /// <summary>
        /// An interface to IDE test access.
        /// </summary>
        private readonly IIdeAccess ideAccess;

        /// <summary>
        /// Input error in textboxes captured for error dialog.
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Text used to filter the tree structure.
        /// </summary>
        private string structureFilterText;

        /// <summary>
        /// Determines whether native classes will be displayed in the tree structure.
        /// </summary>
        private bool showNativeClasses;

        /// <summary>
        /// Determines whether template classes will be displayed in the tree structure.
        /// </summary>
        private bool showTemplateClasses;

        /// <summary>
        /// Root of the structure tree.
        /// </summary>
        private StructureTreeBaseItem root;

        /// <summary>
        /// Reference to the WPF-created dispatcher object.
        /// </summary>
        private Dispatcher uiDispatcher;

        /// <summary>
        /// Currently selected item.
        /// </summary>
        private StructureTreeBaseItem currentSelectedItem;

        /// <summary>
        /// An interface to access the current editor view.
        /// </summary>
        private IEditorAccess viewAccess;

        /// <summary>
        /// The view model of the ontology object being edited at the moment.
        /// </summary>
        private BaseViewModel editedObjectViewModel;

        /// <summary>
        /// A timer to run filtering of the structure.
        /// </summary>
        private Timer textFilterTimer;

        /// <summary>
        /// Currently visible ontology issues.
        /// </summary>
        private IEnumerable<IssueProxy> issueProxies;

        /// <summary>
        /// Issue currently selected from issue list.
        /// </summary>
        private IssueProxy selectedIssueProxy;

        /// <summary>
        /// Indicates whether issues are currently displayed in the UI.
        /// </summary>
        private bool issuesPaneVisible;

        /// <summary>
        /// A wrapper for TreeDisplayKinds enumeration.
        /// </summary>
        private List<TreeDisplayKindContainer> treeDisplayKinds;

        /// <summary>
        /// Current way in which tree is displayed.
        /// </summary>
        private TreeDisplayKinds treeDisplayKind;

        /// <summary>
        /// History of opened ontology objects.
        /// </summary>
        private List<HistoryEntry> history;
        #endregion

        #region Structure tree building

        /// <summary>
        /// Adds the content classes of given definitions to the tree, arranged by inheritance.
        /// </summary>
        /// <param name="definitions">Definitions to take the classes from.</param>
        /// <param name="newRoot">The folder to add the classes folder to.</param>
        private void AddClassesByInheritance(Definition[] definitions, StructureTreeFolder newRoot)
        {
            ContentClassHierarchyTreeFolder folder = new ContentClassHierarchyTreeFolder(true);
            newRoot.AddChild(folder);
            folder.ContextMenuResourceKey = "ClassesMenu";

            List<ContentClass> allClasses = new List<ContentClass>();
            foreach (Definition definition in definitions)
            {
                foreach (ContentClass contentClass in definition.ContentClasses)
                {
                    allClasses.Add(contentClass);
                }
            }

            Dictionary<ContentClass, StructureTreeBaseItem> items = new Dictionary<ContentClass, StructureTreeBaseItem>();
            while (allClasses.Count > 0)
            {
                int count = allClasses.Count;
                // Taking the first pending class is enough. Placing it also places every pending
                // ancestor, so one pass can remove several classes.
                BuildClassHierarchy(allClasses[0], allClasses, items, folder);

                //each pass must consume at least one class
                if (allClasses.Count >= count)
                {
                    throw new InvalidOperationException("Internal error: broken hierarchy algorithm!");
                }
            }
        }

        /// <summary>
        /// Adds the content classes of given definitions to the tree, arranged by namespace.
        /// </summary>
        /// <param name="definitions">Definitions to take the classes from.</param>
        /// <param name="newRoot">The folder to add the classes folder to.</param>
        private void AddClassesByNamespace(Definition[] definitions, StructureTreeFolder newRoot)
        {
            ContentClassTreeFolder folder = new ContentClassTreeFolder(true);
            newRoot.AddChild(folder);
            folder.ContextMenuResourceKey = "ClassesMenu";

            foreach (ContentClass contentClass in definitions.SelectMany(d => d.ContentClasses))
            {
                StructureTreeFolder parentFolder = CreateNamespacePath(folder, contentClass);
                CreateClass(contentClass, parentFolder, true, false);
            }
        }

        /// <summary>
        /// Adds the content classes of given definitions to the tree as a flat list.
        /// </summary>
        /// <param name="definitions">Definitions to take the classes from.</param>
        /// <param name="newRoot">The folder to add the classes folder to.</param>
        private void AddClassesFlat(Definition[] definitions, StructureTreeFolder newRoot)
        {
            ContentClassTreeFolder folder = new ContentClassTreeFolder(true);
            newRoot.AddChild(folder);
            folder.ContextMenuResourceKey = "ClassesMenu";

            foreach (Definition definition in definitions)
            {
                if (definition.ContentClasses.Count > 0)
                {
                    foreach (ContentClass contentClass in definition.ContentClasses)
                    {
                        CreateClass(contentClass, folder, true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the enumerations of given definitions to the tree.
        /// </summary>
        /// <param name="definitions">Definitions to take the enumerations from.</param>
        /// <param name="newRoot">The folder to add the enumerations folder to.</param>
        private void AddEnumerations(Definition[] definitions, StructureTreeFolder newRoot)
        {
            EnumerationTreeFolder folder = new EnumerationTreeFolder(true);
            newRoot.AddChild(folder);
            folder.ContextMenuResourceKey = "EnumerationsMenu";

            foreach (Definition definition in definitions)
            {
                if (definition.Enumerations.Count > 0)
                {
                    foreach (Enumeration enumeration in definition.Enumerations)
                    {
                        CreateEnumeration(enumeration, folder);
                    }
                }
            }
        }

        /// <summary>
        /// Places the given class into the hierarchy tree, placing its ancestors first when needed.
        /// </summary>
        /// <param name="contentClass">The class to place.</param>
        /// <param name="allClasses">Classes not yet placed (placed class is removed from it).</param>
        /// <param name="items">Tree items of classes placed so far.</param>
        /// <param name="rootFolder">Folder holding the classes without a parent.</param>
        /// <returns>The tree item created for the class.</returns>
        private StructureTreeBaseItem BuildClassHierarchy(ContentClass contentClass, List<ContentClass> allClasses, Dictionary<ContentClass, StructureTreeBaseItem> items, StructureTreeFolder rootFolder)
        {
            if (!allClasses.Contains(contentClass))
            {
                throw new ArgumentException("contentClass");
            }

            // Removing the class before recursing into its parent, and adding it to items only
            // after the recursion, is what stops a cycle: in A→B→A, placing A recurses to B, and B
            // finds A in neither list, so it throws instead of recursing forever.
            allClasses.Remove(contentClass);

            StructureTreeBaseItem parent;
            // A class inheriting from itself, or from nothing, goes straight under the root
            // folder.
            if (contentClass.InheritGuid.Value == contentClass || contentClass.InheritGuid.Value == null)
            {
                parent = rootFolder;
            }
            else if (items.ContainsKey(contentClass.InheritGuid.Value))
            {
                parent = items[contentClass.InheritGuid.Value];
            }
            else if (allClasses.Contains(contentClass.InheritGuid.Value))
            {
                // The parent is still pending, so it is placed first and its item becomes this
                // class's parent. The recursion goes as deep as the inheritance chain.
                parent = BuildClassHierarchy(contentClass.InheritGuid.Value, allClasses, items, rootFolder);
            }
            else
            {
                // Reached when the parent was neither placed nor pending. This covers a cycle, and
                // also a parent that is not among the given definitions.
                throw new InvalidOperationException("Internal error: GUI allowed circular reference to pass!");
            }

            StructureTreeBaseItem item = CreateClass(contentClass, parent, false, false);
            items.Add(contentClass, item);
            return item;
        }

        /// <summary>
        /// Removes namespace folders that no longer hold any classes.
        /// </summary>
        private void ClearEmptyNamespaces()
        {
            // Does nothing when the tree has no ContentClassTreeFolder.
            StructureTreeBaseItem folder = root.FindFolder(typeof(ContentClassTreeFolder));
            if (folder != null)
            {
                InternalClearEmptyNamespaces(folder);
            }
        }

        /// <summary>
        /// Creates a tree item for given content class and adds it to given parent.
        /// </summary>
        /// <param name="contentClass">The class to create item for.</param>
        /// <param name="newParent">The parent to add the item to.</param>
        /// <param name="addProperties">True to add the class properties as children.</param>
        /// <param name="propertiesBoxed">True to put the properties into a separate folder.</param>
        /// <returns>The tree item created.</returns>
        private StructureTreeBaseItem CreateClass(ContentClass contentClass, StructureTreeBaseItem newParent, bool addProperties, bool propertiesBoxed)
        {
            // The item's children are sorted only when properties are boxed. Otherwise properties
            // directly under the class keep definition order.
            StructureTreeBaseItem item = CreateItemFor(contentClass, propertiesBoxed);
            newParent.AddChild(item);

            if (addProperties)
            {
                StructureTreeBaseItem propertiesParent;
                if (propertiesBoxed)
                {
                    propertiesParent = new PropertiesTreeFolder(false);
                    item.AddChild(propertiesParent);
                }
                else
                {
                    propertiesParent = item;
                }

                foreach (Property property in contentClass.Properties)
                {
                    StructureTreeBaseItem propertyItem = CreateItemFor(property, true);
                    propertiesParent.AddChild(propertyItem);
                }
            }

            return item;
        }

        /// <summary>
        /// Creates a tree item for given enumeration (with its values) and adds it to given parent.
        /// </summary>
        /// <param name="enumeration">The enumeration to create item for.</param>
        /// <param name="newParent">The parent to add the item to.</param>
        /// <returns>The tree item created.</returns>
        private StructureTreeBaseItem CreateEnumeration(Enumeration enumeration, StructureTreeBaseItem newParent)
        {
            StructureTreeBaseItem item = CreateItemFor(enumeration, false);
            newParent.AddChild(item);

            foreach (EnumerationValue value in enumeration.EnumerationValues)
            {
                StructureTreeBaseItem valueItem = CreateItemFor(value, true);
                item.AddChild(valueItem);
            }

            return item;
        }

        /// <summary>
        /// Creates a folder filled with items for given objects and adds it to given root.
        /// </summary>
        /// <typeparam name="T">Type of the objects in the folder.</typeparam>
        /// <param name="root">The item to add the folder to.</param>
        /// <param name="createFolder">A function creating the folder.</param>
        /// <param name="contextMenuResourceKey">Resource key of the folder's context menu.</param>
        /// <param name="collection">The objects to create items for.</param>
        /// <returns>The folder created.</returns>
        private StructureTreeFolder CreateFolder<T>(StructureTreeBaseItem root, Func<StructureTreeFolder> createFolder, string contextMenuResourceKey, IEnumerable<T> collection) where T : BaseObject
        {
            StructureTreeFolder folder = createFolder();
            root.AddChild(folder);
            folder.ContextMenuResourceKey = contextMenuResourceKey;

            foreach (T obj in collection)
            {
                StructureTreeBaseItem item = CreateItemFor(obj, true);
                folder.AddChild(item);
            }

            return folder;
        }

        /// <summary>
        /// Creates a structure tree item for given ontology object.
        /// </summary>
        /// <param name="obj">The object to create item for.</param>
        /// <param name="sortChildren">True to keep the children of the item sorted.</param>
        /// <returns>The tree item created.</returns>
        private StructureTreeBaseItem CreateItemFor(BaseObject obj, bool sortChildren = true)
        {
            // Read-only items get no context menu, or a read-only one for relations and content
            // classes, so they cannot be edited from the tree.
            if (obj is Definition)
            {
                return new DefinitionTreeItem(obj as Definition, "DefinitionIcon", sortChildren);
            }

            if (obj is Culture)
            {
                return new CultureTreeItem(obj as Culture, "CultureIcon", sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "CultureItemsMenu" : null
                };
            }

            if (obj is Enumeration)
            {
                return new EnumerationTreeItem(obj as Enumeration, "EnumerationIcon", sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "EnumerationItemsMenu" : null
                };
            }

            if (obj is PropertyClass)
            {
                string iconKey = ImageUtils.GeneratePropertyClassIconKey(obj as PropertyClass);
                return new PropertyClassTreeItem(obj as PropertyClass, iconKey, sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "PropertyClassMenu" : null
                };
            }

            if (obj is PropertyGroup)
            {
                return new PropertyGroupTreeItem(obj as PropertyGroup, "PropertyGroupIcon", sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "PropertyGroupMenu" : null
                };
            }

            if (obj is Relation)
            {
                return new RelationTreeItem(obj as Relation, "RelationIcon", sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "RelationMenu" : "ReadonlyRelationMenu"
                };
            }

            if (obj is ContentClass)
            {
                string iconKey = ImageUtils.GenerateContentClassIconKey(obj as ContentClass);
                return new ContentClassTreeItem(obj as ContentClass, iconKey, sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "ContentClassMenu" : "ReadonlyContentClassMenu"
                };
            }

            if (obj is Property)
            {
                string iconKey = ImageUtils.GeneratePropertyIconKey(obj as Property);
                return new PropertyTreeItem(obj as Property, iconKey, sortChildren)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "PropertyMenu" : null
                };
            }

            if (obj is EnumerationValue)
            {
                // Leaf items pass false for sorting, whatever the caller asked.
                return new EnumerationValueTreeItem(obj as EnumerationValue, "EnumerationValueIcon", false)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "EnumerationValueItemsMenu" : null
                };
            }

            if (obj is BaseScript)
            {
                return new ScriptTreeItem(obj as BaseScript, "ScriptIcon", false)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "ScriptMenu" : null
                };
            }

            if (obj is OData)
            {
                return new ODataTreeItem(obj as OData, "MemberIcon", false);
            }

            if (obj is Diagram)
            {
                return new DiagramTreeItem(obj as Diagram, "DiagramIcon", false)
                {
                    ContextMenuResourceKey = !(obj.Metadata as DefinitionMetadata).IsReadOnly ? "DiagramMenu" : null
                };
            }

            // Every type placed in the tree must be handled here. A new object type added to a
            // folder throws until it is.
            throw new InvalidOperationException("Unsupported object type!");
        }

        /// <summary>
        /// Finds or creates the namespace folders for given class under given parent.
        /// </summary>
        /// <param name="parent">The folder to start from.</param>
        /// <param name="c">The class whose namespace is used.</param>
        /// <returns>The innermost namespace folder, or the parent if the class has no namespace.</returns>
        private static StructureTreeFolder CreateNamespacePath(StructureTreeFolder parent, ContentClass c)
        {
            // A null or empty namespace places the class directly in the given folder.
            if (!String.IsNullOrEmpty(c.Namespace.Value))
            {
                // A namespace of A.B.C yields folders A, B and C, nested in that order. Existing
                // folders at each level are reused, so classes that share a prefix share folders.
                string[] namespaces = c.Namespace.Value.Split('.');
                for (int i = 0; i < namespaces.Length; i++)
                {
                    string part = namespaces[i];
                    // SingleOrDefault throws if one parent holds two folders for the same part.
                    // Reusing folders here is what keeps that from happening.
                    NamespacePartTreeFolder folder = parent
                        .Where(item => item is NamespacePartTreeFolder && (item as NamespacePartTreeFolder).NamespacePart == part)
                        .Cast<NamespacePartTreeFolder>()
                        .SingleOrDefault();

                    if (folder == null)
                    {
                        folder = new NamespacePartTreeFolder(part, true);
                        parent.AddChild(folder);
                    }

                    parent = folder;
                }
            }

            return parent;
        }

        /// <summary>
        /// Creates the whole structure tree for given definitions.
        /// </summary>
        /// <param name="treeDisplayKind">The way content classes are arranged.</param>
        /// <param name="local">The project definition.</param>
        /// <param name="native">The native definition.</param>
        /// <param name="templates">The template definitions.</param>
        /// <returns>Root of the new structure tree.</returns>
        private StructureTreeBaseItem CreateTreeStructure(TreeDisplayKinds treeDisplayKind, Definition local, Definition native, IEnumerable<Definition> templates)
        {
            // Templates come first, then the project and native definitions. Union drops repeats,
            // so a definition listed twice contributes its items once.
            Definition[] definitions = templates.Union(new Definition[] { local, native }).ToArray();

            RootTreeFolder newRoot = new RootTreeFolder(true);
            // The project definition is the first child. Options are taken from the project only.
            newRoot.AddChild(CreateItemFor(local, false));

            CreateFolder(newRoot, () => new CultureTreeFolder(true), "CulturesMenu", definitions.SelectMany(d => d.Cultures));
            CreateFolder(newRoot, () => new PropertyClassTreeFolder(true), "PropertyClassItemsMenu", definitions.SelectMany(d => d.PropertyClasses));
            CreateFolder(newRoot, () => new PropertyGroupTreeFolder(true), "PropertyGroupItemsMenu", definitions.SelectMany(d => d.PropertyGroups));
            CreateFolder(newRoot, () => new RelationTreeFolder(true), "RelationItemsMenu", definitions.SelectMany(d => d.Relations));

            // Only content classes depend on the display kind. The other folders are the same in
            // every layout.
            switch (treeDisplayKind)
            {
                case TreeDisplayKinds.Alphabetically:
                    AddClassesFlat(definitions, newRoot);
                    break;
                case TreeDisplayKinds.ByInheritance:
                    AddClassesByInheritance(definitions, newRoot);
                    break;
                case TreeDisplayKinds.ByNamespace:
                    AddClassesByNamespace(definitions, newRoot);
                    break;
                default:
                    throw new InvalidOperationException("Unsupported tree display kind!");
            }

            AddEnumerations(definitions, newRoot);

            CreateFolder(newRoot, () => new ScriptTreeFolder(), "ScriptItemsMenu", definitions.SelectMany(d => d.Scripts));
            CreateFolder(newRoot, () => new OptionsTreeFolder(true), null, new OData[] { local.Options.OData });
            CreateFolder(newRoot, () => new DiagramTreeFolder(true), "DiagramItemsMenu", definitions.SelectMany(d => d.Diagrams));

            return newRoot;
        }

        #endregion

        /// <summary>
        /// Creates a viewmodel for given item.
        /// </summary>
        /// <param name="item">Item to create viewmodel for (can be null; then null will be returned).</param>
        /// <returns>The viewmodel for given item, or null if there is none available.</returns>
        private BaseViewModel CreateViewModelFor(BaseObject item)
        {
            if (item == null)
            {
                return null;
            }

            // Every object opened must carry DefinitionMetadata. Its read-only flag sends native
            // items to a viewer or to their change.
            bool readOnly = (item.Metadata as DefinitionMetadata).IsReadOnly;

            if (item is Definition)
            {
                return new DefinitionEditorViewModel(item, this, ideAccess);
            }

            if (item is Culture)
            {
                return new CultureEditorViewModel(item, this);
            }

            #region ContentClass

            if (item is ContentClass)
            {
                // A read-only class cannot be edited directly. If the project already holds a
                // change for it, that change's editor opens; otherwise a read-only viewer does.
                if (readOnly)
                {
                    //find if there is a corresponding change in the current project
                    ContentClassChange change = document.Definition.ContentClassChanges.Where(cc => cc.ChangedClass.Value == item as ContentClass).FirstOrDefault();
                    if (change != null)
                    {
                        return CreateViewModelFor(change);
                    }
                    else
                    {
                        return new NativeContentClassEditorViewModel(item, this);
                    }
                }
                else
                {
                    return new ContentClassEditorViewModel(item, this);
                }
            }

            if (item is ContentClassChange)
            {
                return new ContentClassChangeEditorViewModel(item, this);
            }

            #endregion

            #region Enumeration

            if (item is Enumeration)
            {
                // Same rule as for content classes: an existing change wins over the read-only
                // viewer.
                if (readOnly)
                {
                    //find if there is a corresponding change in the current project
                    EnumerationChange change = document.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == item as Enumeration).FirstOrDefault();
                    if (change != null)
                    {
                        return CreateViewModelFor(change);
                    }
                    else
                    {
                        return new NativeEnumerationEditorViewModel(item, this);
                    }
                }
                else
                {
                    return new EnumerationEditorViewModel(item, this);
                }
            }

            if (item is EnumerationChange)
            {
                return new EnumerationChangeEditorViewModel(item, this);
            }

            #endregion

            #region Enumeration value

            if (item is EnumerationValue)
            {
                // A value change lives inside its enumeration's change, so that change is found
                // first. Without one, the value opens read-only.
                if (readOnly)
                {
                    //find if there is a corresponding change in the current project
                    Enumeration parent = EnumerationValueHelper.GetParentEnumeration(item as EnumerationValue);
                    EnumerationChange change = document.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == parent).FirstOrDefault();
                    EnumerationValueChange valueChange = null;
                    if (change != null)
                    {
                        valueChange = change.ValueChanges.Where(evc => evc.ChangedEnumerationValue.Value == item as EnumerationValue).FirstOrDefault();
                    }

                    if (valueChange != null)
                    {
                        return CreateViewModelFor(valueChange);
                    }
                    else
                    {
                        return new NativeEnumerationValueEditorViewModel(item, this);
                    }

                }
                else
                {
                    return new EnumerationValueEditorViewModel(item, this);
                }
            }

            if (item is EnumerationValueChange)
            {
                return new EnumerationValueChangeEditorViewModel(item, this);
            }

            #endregion

            #region Property class

            if (item is PropertyClass)
            {
                return new PropertyClassEditorViewModel(item, this);
            }

            #endregion

            #region Property group

            if (item is PropertyGroup)
            {
                return new PropertyGroupEditorViewModel(item, this);
            }

            #endregion

            #region Property

            if (item is Property)
            {
                // A property change lives inside its class's change, so that change is found
                // first. Without one, the property opens read-only.
                if (readOnly)
                {
                    //find if there is a corresponding change in the current project
                    ContentClass parent = PropertyHelper.GetParentClass(item as Property);
                    ContentClassChange change = document.Definition.ContentClassChanges.Where(ec => ec.ChangedClass.Value == parent).FirstOrDefault();
                    PropertyChange propChange = null;
                    if (change != null)
                    {
                        propChange = change.PropertyChanges.Where(evc => evc.ChangedProperty.Value == item as Property).FirstOrDefault();
                    }

                    if (propChange != null)
                    {
                        return CreateViewModelFor(propChange);
                    }
                    else
                    {
                        return new NativePropertyEditorViewModel(item, this);
                    }

                }
                else
                {
                    return new PropertyEditorViewModel(item, this);
                }
            }

            if (item is BasePropertyChange)
            {
                return new PropertyChangeEditorViewModel(item, this);
            }

            #endregion

            #region Relation

            if (item is Relation)
            {
                // Same rule as for content classes: an existing change wins over the read-only
                // viewer.
                if (readOnly)
                {
                    //find if there is a corresponding change in the current project
                    RelationChange change = document.Definition.RelationChanges.Where(rc => rc.ChangedRelation.Value == item as Relation).FirstOrDefault();
                    if (change != null)
                    {
                        return CreateViewModelFor(change);
                    }
                    else
                    {
                        return new NativeRelationEditorViewModel(item, this);
                    }
                }
                else
                {
                    return new RelationEditorViewModel(item, this);
                }
            }

            if (item is RelationChange)
            {
                return new RelationChangeEditorViewModel(item, this);
            }

            #endregion

            #region Script

            if (item is InternalScript)
            {
                return new InternalScriptEditorViewModel(item, this);
            }

            if (item is EmbeddedScript)
            {
                return new EmbeddedScriptEditorViewModel(item, this);
            }

            if (item is ProjectScript)
            {
                return new ProjectScriptEditorViewModel(item, this);
            }

            if (item is OData)
            {
                return new ODataEditorViewModel(item, this);
            }

            #endregion

            #region Diagram

            if (item is Diagram)
            {
                return new DiagramEditorViewModel(item, this);
            }

            #endregion


            // Types without an editor yield null. OpenIssueRelatedItem then tries the object's
            // owner.
            return null;
        }

        /// <summary>
        /// Creates a ScriptApi instance for current context.
        /// </summary>
        /// <returns>A new instance of IApi, with default callbacks set to referenced instance.</returns>
        private IApi CreateScriptAPI()
        {
            // One context is shared by every proxy created below.
            ProxyContext context = new ProxyContext(document.NativeDefinition,
                                                    document.Definition,
                                                    document.Templates,
                                                    document.SettingsRepository);

            //convert ontologies to proxies to pass them to Python
            List<IDefinitionProxy> templates = new List<IDefinitionProxy>();
            for (int i = 0; i < document.Templates.Count; i++)
            {
                templates.Add(DefinitionProxy.Create(document.Templates[i], context));
            }

            IDefinitionProxy definition = DefinitionProxy.Create(document.Definition, context);
            IDefinitionProxy nativeDefinition = DefinitionProxy.Create(document.NativeDefinition, context);

            // Compared in lower case, so any casing of the file name matches.
            bool isBaseDefinitionFile = (Path.GetFileName(document.Filename).ToLower() == "base.definition");
            // This sums the TemplateTypeScript lengths over native property classes, with unset
            // ones counting 0. For example, lengths 4 and 7 give 11, which is over 10 and sets the
            // flag.
            bool hasLongTypescriptCodes = document.NativeDefinition.PropertyClasses
                .Sum(c => (c.TemplateTypeScript.IsSet ? c.TemplateTypeScript.Value.Length : 0)) > 10;
            
            //Api object used to serve API to python
            Api api = new Api(definition, nativeDefinition, templates, this, isBaseDefinitionFile, hasLongTypescriptCodes);
            api.VerifyOntology += new VerifyOntologyDelegate(HandleVerifyOntology); //subscribe for running basic verification on demand

            return api;
        }

        /// <summary>
        /// A callback used to check on-demand whether ontology is errorless (particularly needed in API).
        /// </summary>
        /// <returns>True if ontology is errorless, false otherwise.</returns>
        private bool HandleVerifyOntology()
        {
            var issues = new OntologyVerifier(document.SettingsRepository).DefinitionRule.Verify(document.Definition, new DefinitionVerificationContext(document.Definition));
            // Only ERROR-level issues fail the check. Warnings and notices still count as
            // errorless.
            return (issues.Any(i => i.Level == IssueLevels.Error) == false);
        }

        #region Operations

        /// <summary>
        /// Adds a new content class to current document.
        /// </summary>
        private void DoAddContentClass()
        {
            //first create the content class
            ContentClass item = NewContentClass();

            //then add it to the definition
            if (item != null)
            {
                document.Definition.ContentClasses.Add(item);

                //update tree and open item
                NotifyTreeStructureItemAdded(item);
                DoOpenItem(item);
            }

        }

        /// <summary>
        /// Adds a new content class property to content class currently selected.
        /// </summary>
        private void DoAddContentClassProperty()
        {
            // Needs a content class selected in the tree; otherwise nothing happens.
            if (currentSelectedItem != null && currentSelectedItem is ContentClassTreeItem)
            {
                //first create the content class
                ContentClass contentClass = (currentSelectedItem as ContentClassTreeItem).Data as ContentClass;
                Property item = NewProperty();

                //then add it to the definition
                if (item != null)
                {
                    contentClass.Properties.Add(item);

                    //update tree and open item
                    NotifyTreeStructureItemAdded(contentClass, item);
                    DoOpenItem(item);
                }
            }
        }

        /// <summary>
        /// Adds a new culture to current document.
        /// </summary>
        private void DoAddCulture()
        {
            Culture culture = new Culture(false);
            culture.Name.Value = "MyCulture";

            document.Definition.Cultures.Add(culture);

            NotifyTreeStructureItemAdded(culture);
            DoOpenItem(culture);
        }

        /// <summary>
        /// Adds a new diagram to current document.
        /// </summary>
        private void DoAddDiagram()
        {
            Diagram diagram = new Diagram(false);
            diagram.Name.Value = "MyDiagram";

            document.Definition.Diagrams.Add(diagram);

            NotifyTreeStructureItemAdded(diagram);
            DoOpenItem(diagram);
        }

        /// <summary>
        /// Adds a new enumeration to current document.
        /// </summary>
        private void DoAddEnumeration()
        {
            Enumeration enumeration = new Enumeration(false);
            enumeration.CodeName.Value = "MyEnumeration";

            document.Definition.Enumerations.Add(enumeration);

            //update tree and open item
            NotifyTreeStructureItemAdded(enumeration);
            DoOpenItem(enumeration);
        }

        /// <summary>
        /// Adds a new enumeration value to enumeration currently selected.
        /// </summary>
        private void DoAddEnumerationValue()
        {
            if (currentSelectedItem != null && currentSelectedItem is EnumerationTreeItem)
            {
                //first create the enumeration
                Enumeration enumeration = (currentSelectedItem as EnumerationTreeItem).Data as Enumeration;

                //then add it to the definition
                EnumerationValue item = NewEnumerationValue(enumeration);
                item.CodeName.Value = "MyEnumerationValue";
                enumeration.EnumerationValues.Add(item);

                //update tree and open item
                NotifyTreeStructureItemAdded(enumeration, item);
                DoOpenItem(item);
            }
        }

        /// <summary>
        /// Adds a new property class to document.
        /// </summary>
        private void DoAddPropertyClass()
        {
            //first create the property class
            PropertyClass propertyClass = NewPropertyClass();

            //then add it to the definition
            if (propertyClass != null)
            {
                document.Definition.PropertyClasses.Add(propertyClass);

                //update tree and open item
                NotifyTreeStructureItemAdded(propertyClass);
                DoOpenItem(propertyClass);
            }
        }

        /// <summary>
        /// Adds a new property group to current document.
        /// </summary>
        private void DoAddPropertyGroup()
        {
            PropertyGroup group = new PropertyGroup(false);
            group.Name.Value = "MyPropertyGroup";

            document.Definition.PropertyGroups.Add(group);

            NotifyTreeStructureItemAdded(group);
            DoOpenItem(group);
        }

        /// <summary>
        /// Adds a new relation to current document.
        /// </summary>
        private void DoAddRelation()
        {
            Relation relation = NewRelation();

            document.Definition.Relations.Add(relation);

            NotifyTreeStructureItemAdded(relation);
            DoOpenItem(relation);
        }

        /// <summary>
        /// Adds a new script to current document.
        /// </summary>
        private void DoAddScript()
        {
            BaseScript script = NewScript();

            if (script != null)
            {
                document.Definition.Scripts.Add(script);

                NotifyTreeStructureItemAdded(script);
                DoOpenItem(script);
            }
        }

        /// <summary>
        /// Adds an object currently selected to currently selected diagram (must be selected, too).
        /// </summary>
        private void DoAddToDiagram()
        {
            if (currentSelectedItem != null && currentSelectedItem is StructureTreeItem)
            {
                BaseObject obj = (currentSelectedItem as StructureTreeItem).Data;
                // Does nothing unless the editor currently shows a diagram.
                if (editedObjectViewModel is DiagramEditorViewModel)
                {
                    (editedObjectViewModel as DiagramEditorViewModel).AddToDiagram(obj);
                }
            }
        }

        /// <summary>
        /// Attempts to delete the given item.
        /// </summary>
        /// <typeparam name="T">Type of the item to delete.</typeparam>
        /// <param name="item">The item to delete.</param>
        /// <param name="getMessage">A function that returns a message to be displayed to user when confirming the deletion.</param>
        private void DoDeleteItem<T>(T item, Func<T, string> getMessage) where T : BaseCollectionItem
        {
            // Referenced items are never deleted. Each referencing value becomes an ERROR issue so
            // the user can clear the references first, and these issues replace whatever the pane
            // showed.
            if (item.IsReferenced)
            {
                //collect a list of issues to be inserted into issue pane (for gentle notice to user)
                List<Issue> issues = new List<Issue>();
                foreach (BaseValue reference in item.ReferencedByValues)
                {
                    BaseObject refItem = reference; //required to overcome closure specifics

                    //collect the path to the object that had invalid reference
                    string path = String.Join(" -> ",
                        Specialized.Utils.ObjectHelper.For(refItem,
                            v => v,
                            v => !(v is BaseDefinition),
                            v => v.GetParent())
                        .Where(v => !(v is BaseItemCollection))
                        .Select(v => v.FriendlyName)
                        .Select(s => "<b>" + s + "</b>")
                        .Reverse()
                        .ToList());

                    // The path lists the owners of the referencing value, outermost first, with
                    // collection nodes left out and each name marked bold for the issue pane.
                    issues.Add(new Issue(reference, String.Format("<p>Clear reference to deleted object. Path: {0}</p>", path), IssueLevels.Error));
                }

                //insert the issues into the pane
                issueProxies = issues.Select(i => new IssueProxy(i)).ToList();
                OnPropertyChanged("Issues");
                IssuesPaneVisible = true;

                //show notice
                viewAccess.Show("Cannot delete object - it is being referenced by other items. See issues pane for details.", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                //no references, ask for permission to delete
                if (viewAccess.Show(getMessage(item), "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    //get the collection
                    BaseTypedItemCollection<T> collection = item.ParentCollection as BaseTypedItemCollection<T>;
                    // The parent collection must be typed for T. Any other parent is treated as an
                    // internal error.
                    if (collection == null)
                    {
                        throw new InvalidOperationException("Internal error: invalid collection is set as a parent of deleted item!");
                    }

                    //notify possible ViewModel owner to prepare for removal 
                    if (editedObjectViewModel != null)
                    {
                        // The open editor is told before removal, while the item is still in its
                        // collection and in the tree, and again after both are updated.
                        editedObjectViewModel.NotifyRemovingItem(item);
                    }

                    //remove the item itself
                    collection.Remove(item);

                    //update tree
                    NotifyTreeStructureItemRemoved(item);

                    //notify possible Viewmodel owner about the removal
                    if (editedObjectViewModel != null)
                    {
                        editedObjectViewModel.NotifyRemovedItem(item);
                    }

                    //dispose removed item, as we do not need it anymore
                    item.Dispose();

                    //for now, it is the easiest to simply open null document
                    if (editedObjectViewModel != null && editedObjectViewModel.EditedObject == item)
                    {
                        // The check compares references, so it still works after Dispose. An
                        // editor showing some other object stays open.
                        DoOpenItem(null);
                    }
                }
            }
        }

        /// <summary>
        /// Performs deletion of the item currently selected in the structure tree.
        /// </summary>
        private void DoDeleteSelectedItem()
        {
            // Folders are not StructureTreeItems, so selecting one deletes nothing.
            if (currentSelectedItem != null && currentSelectedItem is StructureTreeItem)
            {
                BaseObject obj = (currentSelectedItem as StructureTreeItem).Data;

                #region Culture

                if (obj is Culture)
                {
                    DoDeleteItem(obj as Culture,
                        c => StringHelper.FillWith("Are you sure you want to delete culture {0}?", c.Name.Value));
                    return;
                }

                #endregion

                #region Diagram

                if (obj is Diagram)
                {
                    DoDeleteItem(obj as Diagram,
                        d => StringHelper.FillWith("Are you sure you want to delete diagram {0}?", d.Name.Value));
                    return;
                }

                #endregion

                #region Enumeration

                if (obj is Enumeration)
                {
                    DoDeleteItem(obj as Enumeration,
                        e => StringHelper.FillWith("Are you sure you want to delete enumeration {0}?", e.CodeName.Value));
                    return;
                }

                #endregion

                #region EnumerationValue

                if (obj is EnumerationValue)
                {
                    DoDeleteItem(obj as EnumerationValue,
                        v => StringHelper.FillWith("Are you sure you want to delete value {0}?", v.CodeName.Value));
                    return;
                }

                #endregion

                #region PropertyClass

                if (obj is PropertyClass)
                {
                    DoDeleteItem(obj as PropertyClass,
                        pc => StringHelper.FillWith("Are you sure you want to delete property class {0}?", pc.Name.Value));
                    return;
                }

                #endregion

                #region PropertyGroup

                if (obj is PropertyGroup)
                {
                    DoDeleteItem(obj as PropertyGroup,
                        pg => StringHelper.FillWith("Are you sure you want to delete property group {0}?", pg.Name.Value));
                    return;
                }

                #endregion

                #region Content class

                if (obj is ContentClass)
                {
                    DoDeleteItem(obj as ContentClass,
                        c => StringHelper.FillWith("Are you sure you want to delete content class {0}?", c.ClassName.Value));
                    return;
                }

                #endregion

                #region Property

                if (obj is Property)
                {
                    DoDeleteItem(obj as Property,
                        p => StringHelper.FillWith("Are you sure you want to delete property {0}?", p.CodeName.Value));
                    return;
                }

                #endregion

                #region Relation

                if (obj is Relation)
                {
                    DoDeleteItem(obj as Relation,
                        r => StringHelper.FillWith("Are you sure you want to delete relation {0}?", r.ClassName.Value));
                    return;
                }

                #endregion

                #region Script

                if (obj is BaseScript)
                {
                    DoDeleteItem(obj as BaseScript,
                        s => StringHelper.FillWith("Are you sure you want to delete script {0}?", ScriptHelper.GetDisplayName(s)));
                    return;
                }

                #endregion

                // Any other selected type throws.
                throw new InvalidOperationException("Deleting this item is not supported!");
            }
        }

        /// <summary>
        /// Opens the issue currently selected in the issue list, or does nothing if there is none selected.
        /// </summary>
        private void DoOpenIssue()
        {
            // Does nothing while no issue is selected.
            if (selectedIssueProxy != null)
            {
                OpenIssueRelatedItem(selectedIssueProxy.ObjectRef);
            }
        }

        /// <summary>
        /// Opens the item currently selected in the structure tree.
        /// </summary>
        private void DoOpenSelectedItem()
        {
            if (currentSelectedItem != null && currentSelectedItem is StructureTreeItem)
            {
                BaseObject item = (currentSelectedItem as StructureTreeItem).Data;
                DoOpenItem(item);
            }
        }

        /// <summary>
        /// Opens given item in editor.
        /// </summary>
        /// <param name="obj">Item to be opened.</param>
        /// <param name="updateHistory">True to update user history (i.e. item wasn't opened by going back in history).</param>
        private void DoOpenItem(BaseObject obj, bool updateHistory = true)
        {
            BaseViewModel model = CreateViewModelFor(obj);
            SetViewModel(model, updateHistory);
        }

        /// <summary>
        /// Opens given item in editor.
        /// </summary>
        /// <param name="obj">Item to be opened.</param>
        /// <param name="state">State of the item to be opened (for item restored from history).</param>
        /// <param name="updateHistory">True to update user history (i.e. item wasn't opened by going back in history).</param>
        private void DoOpenItem(BaseObject obj, object state, bool updateHistory = true)
        {
            BaseViewModel model = CreateViewModelFor(obj);
            if (model != null)
            {
                // State is restored before the model is shown, so the editor appears already in
                // its remembered state.
                model.RestoreState(state);
            }
            SetViewModel(model, updateHistory);
        }

        /// <summary>
        /// Processes the given script.
        /// </summary>
        /// <param name="source">Script's source text.</param>
        /// <param name="language">Language in which script is written.</param>
        /// <param name="run">Determines whether the source should be run (true), or only checked for syntax errors (false).</param>
        /// <returns>True if source was processed without syntax errors, false otherwise.</returns>
        private bool DoProcessScript(string source, ScriptLanguages language, bool run)
        {
            bool result;
            switch (language)
            {
                case ScriptLanguages.Python:
                    result = ProcessPythonScript(source, run);
                    break;
                default:
                    // Python is the only language handled. Any other value throws.
                    throw new InvalidEnumArgumentException("Unsupported script language!");
            }

            // Hidden after every completed run, so a progress window a script opened through IIde
            // does not outlive the script.
            viewAccess.HideProgressWindow();
            return result;
        }

        /// <summary>
        /// Runs all scripts with Active flag set.
        /// </summary>
        private void DoRunActiveScripts()
        {
            foreach (BaseScript script in document.Definition.Scripts)
            {
                if (script.Active.Value)
                {
                    ProcessScript(script, true);
                }
            }
        }

        /// <summary>
        /// Runs the Ontology Merger, or opens the vendor website in the browser if it isn't installed.
        /// </summary>
        private void DoRunMerger()
        {
            bool execute = false;
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Norrovio\\OntologyMerger");
            if (key != null)
            {
                object value = key.GetValue("Path", null);
                // Only a string Path value counts. Anything else falls through to opening the
                // website.
                if (value != null && value is string)
                {
                    execute = true;
                    Process.Start(value as string);
                }
            }

            if (!execute)
            {
                Process.Start("http://www.ontology-tools.example");
            }
        }

        /// <summary>
        /// Shows the About dialog.
        /// </summary>
        private void DoShowAbout()
        {
            viewAccess.ShowAbout();
        }

        /// <summary>
        /// Shows the Undo dialog.
        /// </summary>
        private void DoShowUndo()
        {
            // Newest entry first, so the count the dialog returns is the number of most recent
            // steps to undo.
            var history = Definition.History.Reverse().Select(h => new HistoryEntryProxy(h)).ToList();
            HistoryUndoData result = viewAccess.ShowUndo(history);
            // Null or zero means nothing was chosen, and the tree and editor are left as they are.
            if (result != null && result.Steps > 0)
            {
                //undo until given step by performing common definition change undo
                for (int i = result.Steps; i > 0; i--)
                {
                    // One history entry is undone per iteration. The resolvers it returns are
                    // processed before the next undo.
                    var undoResult = Definition.Undo();

                    //all combinations of native + template + project are valid for resolvers, so prepare a shorthand
                    var definitions = document.Templates.Union(new Definition[] { document.Definition, document.NativeDefinition }).ToArray();

                    //now resolvers have to be resolved
                    //doing this gently in order not to screw up undo integrity (and it works since definition is marked dirty and nulled before)
                    foreach (var context in undoResult)
                    {
                        if (context != null)
                        {
                            foreach (var resolver in context.Resolvers)
                            {
                                // Local resolvers need no context. Global ones get every
                                // definition, so references into native or template definitions
                                // can resolve.
                                if (resolver is ILocalResolver)
                                    (resolver as ILocalResolver).Resolve();
                                else if (resolver is IGlobalResolver)
                                    (resolver as IGlobalResolver).Resolve(definitions);
                            }
                        }
                    }
                }

                //rebuild structure tree:
                LoadTreeStructure();

                //open null item (as edited item is probably now deleted)
                DoOpenItem(null);
            }
        }

        /// <summary>
        /// Performs verification of the loaded ontology.
        /// </summary>
        /// <param name="notifyOnSuccess">True to display "no issues found" message in the UI.</param>
        private void DoVerifyOntology(bool notifyOnSuccess = true)
        {
            //verify:
            List<Issue> issues = new OntologyVerifier(document.SettingsRepository).DefinitionRule.Verify(document.Definition, new DefinitionVerificationContext(document.Definition));
            // Sorted by Level, so the pane groups issues by severity.
            issueProxies = issues.Select(i => new IssueProxy(i)).OrderBy(i => i.Level).ToList();

            //notify user on result:
            if (!issueProxies.Any())
            {
                // Success stays silent when called after save, where only found issues are worth a
                // message.
                if (notifyOnSuccess)
                {
                    viewAccess.Show("Ontology verified. No issues found.", "Ontology Designer");
                }
            }
            else
            {
                StringBuilder message = new StringBuilder();
                message.Append("Ontology verified.");
                List<string> issueCounts = new List<string>();

                //check errors
                int count = issueProxies.Where(p => p.Level == IssueLevels.Error).Count();
                if (count > 0)
                {
                    issueCounts.Add(String.Format("{0} error{1}", count, count == 1 ? "" : "s"));
                }

                //check warnings
                count = issueProxies.Where(p => p.Level == IssueLevels.Warning).Count();
                if (count > 0)
                {
                    issueCounts.Add(String.Format("{0} warning{1}", count, count == 1 ? "" : "s"));
                }

                //check notices
                count = issueProxies.Where(p => p.Level == IssueLevels.Info).Count();
                if (count > 0)
                {
                    issueCounts.Add(String.Format("{0} notice{1}", count, count == 1 ? "" : "s"));
                }

                // Only levels that occur are listed, and the singular is used for a count of one.
                // For example, 2 errors and 1 warning give "Ontology verified. 2 errors, 1 warning
                // found."
                message.Append(" ").Append(String.Join(", ", issueCounts)).Append(" found.");
                viewAccess.Show(message.ToString(), "Ontology Designer");

                //show issues pane
                IssuesPaneVisible = true;
            }

            // Raised in both branches, so an empty result also clears issues left in the pane.
            OnPropertyChanged("Issues");
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Reflects document save in the viewmodel.
        /// </summary>
        /// <param name="sender">Object dispatching the event.</param>
        /// <param name="e">Empty event args.</param>
        private void HandleDocumentSaved(object sender, EventArgs e)
        {
            //run active scripts
            foreach (BaseScript script in document.Definition.Scripts)
            {
                // Scripts flagged RunDuringSave run here, independent of the Active flag used by
                // the run-active command. Verification follows, so its issues reflect what the
                // scripts changed.
                if (script.RunDuringSave.Value)
                {
                    ProcessScript(script, true);
                }
            }

            //verify
            DoVerifyOntology(false);
        }

        /// <summary>
        /// Handles the textFilterTimer's elapsed event which applies the structure filter.
        /// </summary>
        /// <param name="sender">The object dispatching the event.</param>
        /// <param name="e">Event arguments.</param>
        private void HandleTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the tree is touched
            // only through the UI dispatcher. Invoke blocks the timer thread until the filter has
            // run.
            uiDispatcher.Invoke(() =>
            {
                if (root != null)
                {
                    // The tree may be gone if the timer fires after the document was unloaded.
                    StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                }

                // Listeners are told only when the filter is not blank, so clearing the filter
                // raises nothing.
                if (!String.IsNullOrWhiteSpace(structureFilterText))
                {
                    OnTextFilterApplied();
                }
            });
        }
        #endregion

        /// <summary>
        /// Add a line to history log.
        /// </summary>
        /// <param name="obj">Object to be added to the history.</param>
        /// <param name="state">State of UI controls (viewmodel specific).</param>
        private void HistoryAdd(BaseObject obj, Object state)
        {
            history.Add(new HistoryEntry(obj, state));

            // History is capped at MAX_HISTORY_COUNT entries. Adding the 21st entry pushes out the
            // oldest one at index 0.
            while(history.Count > MAX_HISTORY_COUNT)
            {
                //remove the oldest item
                history.RemoveAt(0);
            }
        }

        /// <summary>
        /// Recursively clears empty namespaces.
        /// </summary>
        /// <param name="folder">The folder to clear children of.</param>
        private void InternalClearEmptyNamespaces(StructureTreeBaseItem folder)
        {
            // Copied with ToList because children are removed while iterating. Only namespace
            // folders are visited, so class items are never removed here.
            foreach (var child in folder
                .Where(item => item is NamespacePartTreeFolder)
                .ToList())
            {
                // Children are cleared first, so a folder left empty only by removed subfolders
                // goes in the same pass. For example, A containing only an empty B drops both.
                InternalClearEmptyNamespaces(child);

                if (child.Count == 0)
                {
                    folder.RemoveChild(child);
                }
            }
        }

        /// <summary>
        /// Processes script with Python language.
        /// </summary>
        /// <param name="source">Script source code.</param>
        /// <param name="run">Determines whether the script should be run (true), or just compiled (false).</param>
        /// <returns>True if source compiled/ran successfully, false otherwise.</returns>
        private bool ProcessPythonScript(string source, bool run)
        {
            #region Prepare python runtime and compile

            viewAccess.ClearOutput();
            if (run)
            {
                viewAccess.OutputString("Running Python script...\n\n");
            }
            else
            {
                viewAccess.OutputString("Compiling Python script...\n\n");
            }

            //prepare script paths - for IronPython libraries
            string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase, UriKind.Absolute).LocalPath);
            // CodeBase is a file URI, so its path is taken through Uri. The Lib folder beside the
            // executing assembly becomes the only module search path.
            if (!path.EndsWith(@"\"))
            {
                path += @"\";
            }
            path += @"Lib\";

            // A new engine and scope are created per call, so nothing a script defines carries
            // over to the next run.
            ScriptEngine engine = Python.CreateEngine();
            engine.SetSearchPaths(new List<string> { path } );
            ScriptScope scope = engine.CreateScope();
            IApi api = CreateScriptAPI();
            // Scripts reach the designer only through the global named api. Renaming it breaks
            // every existing script.
            scope.SetVariable("api", api);

            //prepare a listener for syntax errors
            PythonScriptErrorListener listener = new PythonScriptErrorListener((erroneousScriptSource, message, span, errorCode, severity) =>
            {
                viewAccess.OutputString(StringHelper.FillWith("{0} {1} at {2}: {3}\n", severity.ToString(), errorCode, span.Start.ToString(), message));
            });

            //compile
            CompiledCode code = engine.CreateScriptSourceFromString(source).Compile(listener);
            // Compile reports syntax errors to the listener and returns null rather than throwing,
            // so a failed compile leaves only messages in the output.
            if (code == null)
            {
                return false;
            }

            #endregion

            #region Run if needed

            // With run false the script is only compiled, which checks syntax without executing
            // anything.
            if (run)
            {
                try
                {
                    Stopwatch watch = new Stopwatch();
                    watch.Start();

                    code.Execute(scope);

                    watch.Stop();

                    // The elapsed time covers execution only, not engine setup or compilation.
                    viewAccess.OutputString(StringHelper.FillWith("Script finished ({0})", watch.Elapsed.ToString()));
                }
                catch (Exception ex)
                {
                    // Any runtime exception, including one raised by the script itself, is
                    // reported by its message only and makes the call return false.
                    viewAccess.OutputString(StringHelper.FillWith("Script runtime error: {0}", ex.Message));
                    return false;
                }
            }

            #endregion

            return true;
        }

        /// <summary>
        /// Changes document.
        /// </summary>
        /// <param name="document">The new document to set.</param>
        private void SetDocument(Document document)
        {
            if (this.document != null) //old document is changed or unloaded, so detach as needed
            {
                root = null;
                OnPropertyChanged("StructureView");
                structureFilterText = String.Empty;
                OnPropertyChanged("StructureFilterText");

                // Detaching keeps the old document from running this model's save scripts and
                // verification.
                this.document.Saved -= HandleDocumentSaved;
                this.document = null;

                //open null item
                DoOpenItem(null);

                // The empty editor opened above goes through SetViewModel, which pushes the closed
                // document's item into history. That is why the history is cleared after it and
                // not before.
                OnPropertyChanged("EditedObjectViewModel");

                //clear history
                history.Clear();
            }

            this.document = document;

            // Repairs run before the tree is built, so the tree shows the repaired definition.
            // Each repair asks the user through a yes/no box, and accepted repairs reach disk only
            // when the document is saved.
            if (this.document != null) //new document is loaded, so load all attributes as required
            {
                //fix issues
                FixResult fixResult = RepairService.Fix(document.Definition, message =>
                    viewAccess.Show(message, "Ontology Designer", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes,
                    document.SettingsRepository);

                //load tree structure:
                LoadTreeStructure();
                structureFilterText = String.Empty;
                OnPropertyChanged("StructureFilterText");

                if (fixResult.Result)
                {
                    viewAccess.Show("Some ontology integrity issues were automatically fixed. If you save the document, these changes will be applied permanently.", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Information);
                    // The pane then shows only what the repair reported, replacing any earlier
                    // list.
                    issueProxies = fixResult.Issues.Select(i => new IssueProxy(i)).ToList();
                    OnPropertyChanged("Issues");
                    IssuesPaneVisible = true;
                }


                //obligatory attaching:
                this.document.Saved += HandleDocumentSaved;
            }
        }

        /// <summary>
        /// Sets the current view model.
        /// </summary>
        /// <param name="viewModel">View model to be set.</param>
        /// <param name="updateHistory">True to updateHistory (i.e. item wasn't not opened by going back in history).</param>
        private void SetViewModel(BaseViewModel viewModel, bool updateHistory = true)
        {
            // Going back passes false, so the item being left is not pushed, and repeated Back
            // calls keep walking backwards.
            if (updateHistory && editedObjectViewModel != null)
            {
                // Consecutive duplicates are skipped, so reopening the item already last in
                // history adds nothing. The entry records the outgoing editor's object and state,
                // not the one being opened.
                if (!history.Any() || history.Last().Item != editedObjectViewModel.EditedObject)
                {
                    HistoryAdd(editedObjectViewModel.EditedObject, editedObjectViewModel.StoreState());
                }
            }

            editedObjectViewModel = viewModel;
            OnPropertyChanged("EditedObjectViewModel");
        }

        /// <summary>
        /// Attempts to open this item in the editor pane.
        /// </summary>
        /// <param name="obj">The item to open.</param>
        /// <param name="updateHistory">True to updateHistory (i.e. item wasn't not opened by going back in history).</param>
        /// <returns>True if successful, false otherwise.</returns>
        private bool TryOpenItem(BaseObject obj, bool updateHistory = true)
        {
            BaseViewModel model = CreateViewModelFor(obj);
            if (model != null)
            {
                SetViewModel(model, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a new tree structure based on current tree display Kind, and assigns it root property.
        /// </summary>
        private void SetTreeDisplayKind(TreeDisplayKindContainer value)
        {
            treeDisplayKind = value.Kind;

            // Switching layout rebuilds the whole tree, and the current filter is reapplied there.
            LoadTreeStructure();

            OnPropertyChanged("TreeDisplayKind");
        }

        /// <summary>
        /// Initializes a new instance of the EditorViewModel class.
        /// </summary>
        /// <param name="uiDispatcher">Dispatcher object that UI was created on.</param>
        /// <param name="newViewAccess">An interface to handle specific editor Access.</param>
        /// <param name="ideAccess">An interface to IDE test access.</param>
        public EditorViewModel(Dispatcher uiDispatcher, IEditorAccess newViewAccess, IIdeAccess ideAccess)
        {
            #region Basic checks + setting up the members

            // ideAccess is checked by hand and the other two through CheckNotNull. All three must
            // be non-null.
            if (ideAccess == null)
            {
                throw new ArgumentNullException("ideAccess");
            }

            ObjectHelper.CheckNotNull(uiDispatcher, "uiDispatcher");
            ObjectHelper.CheckNotNull(newViewAccess, "newViewAccess");

            history = new List<HistoryEntry>();

            this.ideAccess = ideAccess;
            root = null;
            structureFilterText = String.Empty;
            showNativeClasses = false;
            showTemplateClasses = false;
            this.uiDispatcher = uiDispatcher;
            viewAccess = newViewAccess;
            textFilterTimer = new Timer();
            textFilterTimer.Elapsed += HandleTimerElapsed;
            // This is a one-shot 500 ms timer that is restarted on every filter edit in
            // StructureFilterText. The filter therefore runs once, 500 ms after the last
            // keystroke, rather than on each keystroke.
            textFilterTimer.AutoReset = false;
            textFilterTimer.Interval = 500;
            currentSelectedItem = null;
            editedObjectViewModel = null;
            issueProxies = null;
            issuesPaneVisible = false;
            // The alphabetical layout is used until another is picked.
            treeDisplayKind = TreeDisplayKinds.Alphabetically;
            treeDisplayKinds = new List<TreeDisplayKindContainer>();
            // One container is created per enumeration value, in declaration order. The
            // TreeDisplayKind getter expects exactly one match for the current kind.
            foreach (TreeDisplayKinds kind in Enum.GetValues(typeof(TreeDisplayKinds)))
            {
                treeDisplayKinds.Add(new TreeDisplayKindContainer(kind));
            }

            #endregion

            #region Commands

            OpenSelectedItemCommand = new SimpleCommand(obj =>
                {
                    DoOpenSelectedItem();
                });

            DeleteSelectedItemCommand = new SimpleCommand(obj =>
                {
                    DoDeleteSelectedItem();
                });

            AddCultureCommand = new SimpleCommand(obj =>
                {
                    DoAddCulture();
                });

            AddDiagramCommand = new SimpleCommand(obj =>
                {
                    DoAddDiagram();
                });

            AddEnumerationCommand = new SimpleCommand(obj =>
                {
                    DoAddEnumeration();
                });

            AddEnumerationValueCommand = new SimpleCommand(obj =>
                {
                    DoAddEnumerationValue();
                });

            AddPropertyClassCommand = new SimpleCommand(obj =>
                {
                    DoAddPropertyClass();
                });

            AddPropertyGroupCommand = new SimpleCommand(obj =>
                {
                    DoAddPropertyGroup();
                });

            AddContentClassCommand = new SimpleCommand(obj =>
                {
                    DoAddContentClass();
                });

            AddContentClassPropertyCommand = new SimpleCommand(obj =>
                {
                    DoAddContentClassProperty();
                });

            AddRelationCommand = new SimpleCommand(obj =>
                {
                    DoAddRelation();
                });

            AddScriptCommand = new SimpleCommand(obj =>
                {
                    DoAddScript();
                });

            AddToDiagramCommand = new SimpleCommand(obj =>
                {
                    DoAddToDiagram();
                });

            VerifyOntologyCommand = new SimpleCommand(obj =>
                {
                    DoVerifyOntology(true);
                });

            OpenIssueCommand = new SimpleCommand(obj =>
                {
                    DoOpenIssue();
                });

            RunActiveScriptsCommand = new SimpleCommand(obj =>
                {
                    DoRunActiveScripts();
                });

            RunMergerCommand = new SimpleCommand(obj =>
                {
                    DoRunMerger();
                });

            ShowUndoCommand = new SimpleCommand(obj =>
                {
                    DoShowUndo();
                });

            AboutCommand = new SimpleCommand(obj =>
                {
                    DoShowAbout();
                });

            #endregion
        }

        #region Events

        /// <summary>
        /// Notifies that the text filter has been applied to the structure tree.
        /// </summary>
        public event EventHandler TextFilterApplied;

        /// <summary>
        /// Dispatches the TextFilterApplied event.
        /// </summary>
        protected void OnTextFilterApplied()
        {
            if (TextFilterApplied != null)
                TextFilterApplied(this, EventArgs.Empty);
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Gathers all the content classes currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all content classes currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<ContentClass> GetContentClasses()
        {
            if (document != null)
            {
                return document.Templates
                    .Union(new Definition[] { document.Definition, document.NativeDefinition })
                    .SelectMany(def => def.ContentClasses)
                    .ToList();
            }

            return null;
        }

        /// <summary>
        /// Gathers all the content class changes currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all content class changes currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<ContentClassChange> GetContentClassChanges()
        {
            if (document != null)
            {
                return document.Definition.ContentClassChanges;
            }

            return null;
        }

        /// <summary>
        /// Gathers all the properties currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all properties currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<Property> GetProperties()
        {
            if (document != null)
            {
                // Only the project definition's classes contribute, unlike the other getters here.
                return document.Definition.ContentClasses
                     .SelectMany(c => c.Properties)
                     .ToList();
            }

            return null;
        }

        /// <summary>
        /// Gathers all the property classes currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all property classes currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<PropertyClass> GetPropertyClasses()
        {
            if (document != null)
            {
                return document.Templates
                    .Union(new Definition[] { document.Definition, document.NativeDefinition })
                    .SelectMany(def => def.PropertyClasses)
                    .ToList();
            }

            return null;
        }

        /// <summary>
        /// Gathers all the relations currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all relations currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<Relation> GetRelations()
        {
            if (document != null)
            {
                return document.Templates
                    .Union(new Definition[] { document.Definition, document.NativeDefinition })
                    .SelectMany(def => def.Relations).ToList();
            }

            return null;
        }

        /// <summary>
        /// Gathers all the enumerations currently known (both native ones and editted project ones).
        /// </summary>
        /// <returns>IEnumerable of all enumerations currently known, or null if no Definition is loaded.</returns>
        public IEnumerable<Enumeration> GetEnumerations()
        {
            if (document != null)
            {
                return document.Templates
                    .Union(new Definition[] { document.Definition, document.NativeDefinition })
                    .SelectMany(def => def.Enumerations)
                    .ToList();
            }

            return null;
        }

        /// <summary>
        /// Gets all definitions currently known to the ViewModel.
        /// </summary>
        /// <returns>Enumerable with all definitions currently known (project + native + templates).</returns>
        public IEnumerable<Definition> GetDefinitions()
        {
            // Project, native, then templates. Requires a loaded document.
            return new Definition[] { document.Definition, document.NativeDefinition }
                    .Union(document.Templates)
                    .ToList();
        }

        /// <summary>
        /// Gets the active settings repository.
        /// </summary>
        /// <returns>The settings repository instance.</returns>
        public SettingsRepository GetSettingsRepository()
        {
            return document.SettingsRepository;
        }

        /// <summary>
        /// Performs history back.
        /// </summary>
        public void HistoryBack()
        {
            //remove all invalid or stale items from the history
            while (history.Count > 0 && (history.Last().Item.IsDisposed || !history.Last().Item.IsAttached))
            {
                // Pruning happens only from the end. Stale entries deeper in the list stay until
                // they become last.
                history.RemoveAt(history.Count - 1);
            }

            // Entries are consumed: each Back removes the entry it opens. The item returns to
            // history only when another item is opened normally afterwards.
            if (history.Count > 0)
            {
                //open item without updating history
                HistoryEntry current = history.Last();
                DoOpenItem(current.Item, current.State, false);
                
                //remove that item so it can be added to history again to close the loop
                history.RemoveAt(history.Count - 1);
            }
        }

        /// <summary>
        /// Loads the contents of the ontology document into the structure tree.
        /// </summary>
        public void LoadTreeStructure()
        {
            if (document != null)
            {
                root = CreateTreeStructure(treeDisplayKind, document.Definition, document.NativeDefinition, document.Templates);
                // The filter is applied at once, not through the timer, so a rebuilt tree never
                // shows unfiltered items.
                StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
            }
            else
            {
                root = null;
            }

            // Raised in both cases, so an unloaded document empties the tree view.
            OnPropertyChanged("StructureView");
        }

        /// <summary>
        /// Handles the NewContentClass event.
        /// </summary>
        public ContentClass NewContentClass()
        {
            // Null from the dialog means cancelled. Callers then add nothing.
            NewClassData newClassData = viewAccess.NewContentClass();

            if (newClassData != null)
            {
                ContentClass item = new ContentClass(false);
                item.ClassType.Value = newClassData.ClassType;
                item.ClassName.Value = newClassData.Name;
                // The table name is derived from the class name at creation.
                item.TableName.Value = NameHelper.CamelCaseToSnakeCase(item.ClassName.Value, "", "");
                // Content and inner content classes start by inheriting from a native base found by class
                // name. SingleOrDefault leaves it null when absent and throws if two native
                // classes share that name.
                if (item.ClassType.Value == ContentClassTypes.ContentClass)
                {
                    item.InheritGuid.Value = document.NativeDefinition.ContentClasses
                        .Where(cl => cl.ClassName.Value == "HierarchicalContent").SingleOrDefault();
                }

                if (item.ClassType.Value == ContentClassTypes.InnerContentClass)
                {
                    item.InheritGuid.Value = document.NativeDefinition.ContentClasses
                        .Where(cl => cl.ClassName.Value == "InnerContentBase").SingleOrDefault();
                }

                //select a namespace of any existing class in project, or of "MySite" as initial value:
                string ns = document.Definition.ContentClasses
                    .Where(cc => !String.IsNullOrWhiteSpace(cc.Namespace.Value))
                    .Select(cc => cc.Namespace.Value)
                    .OrderBy(n => n)
                    .FirstOrDefault() ?? "MySite";

                // The alphabetically first non-blank project namespace wins. For example, with
                // Shop.Web and Blog in use, the new class gets Blog.
                item.Namespace.Value = ns;

                return item;
            }

            return null;
        }

        /// <summary>
        /// Handles the NewProperty event.
        /// </summary>
        public Property NewProperty()
        {
            NewPropertyData newPropertyData = viewAccess.NewProperty(this);

            if (newPropertyData != null)
            {
                Property item = new Property(false);
                item.PropertyClassGuid.Value = newPropertyData.PropertyClass;
                item.CodeName.Value = newPropertyData.Name;

                return item;
            }

            return null;
        }

        /// <summary>
        /// Handles the NewPropertyClass event.
        /// </summary>
        public PropertyClass NewPropertyClass()
        {
            NewPropertyClassData newPropertyClassData = viewAccess.NewPropertyClass();

            if (newPropertyClassData != null)
            {
                return new PropertyClass(false)
                {
                    BaseClass = { Value = newPropertyClassData.BaseClassType },
                    ClassName = { Value = newPropertyClassData.Name },
                };
            }

            return null;
        }

        /// <summary>
        /// Handles the NewScript event.
        /// </summary>
        public BaseScript NewScript()
        {
            NewScriptData newScriptData = viewAccess.NewScript();

            if (newScriptData != null)
            {
                BaseScript item;
                switch (newScriptData.ScriptType)
                {
                    // An internal script starts by pointing at the first repository script, so the
                    // repository must not be empty.
                    case ScriptTypes.Internal:
                        item = new InternalScript(false);
                        (item as InternalScript).Id.Value = ScriptRepository.Scripts.First().Id;
                        break;
                    case ScriptTypes.Embedded:
                        item = new EmbeddedScript(false);
                        (item as EmbeddedScript).Name.Value = "New script";
                        break;
                    case ScriptTypes.Project:
                        item = new ProjectScript(false);
                        (item as ProjectScript).Name.Value = "New script";
                        break;
                    default:
                        throw new InvalidEnumArgumentException("Unsupported script type!");
                }

                return item;
            }

            return null;
        }

        /// <summary>
        /// Handles the NewRelation event.
        /// </summary>
        public Relation NewRelation()
        {
            Relation item = new Relation(false);
            item.ClassName.Value = "MyRelation";
            item.TableName.Value = NameHelper.CamelCaseToSnakeCase(item.ClassName.Value, "", "rel");
            item.NameChildren.Value = "child_id";
            item.NameParents.Value = "parent_id";
            return item;
        }

        /// <summary>
        /// Handles the NewEnumerationValue event.
        /// </summary>
        /// <param name="enumeration">The enumeration to add the new enumeration value to.</param>
        public EnumerationValue NewEnumerationValue(Enumeration enumeration)
        {
            // The next value is one above the current maximum, not the count: values 0, 1 and 5
            // give 6. An enumeration without values starts at 0.
            int newValue = enumeration.EnumerationValues.Select(e => e.Value.Value).DefaultIfEmpty(-1).Max() + 1;
            return new EnumerationValue(false) { Value = { Value = newValue } };
        }

        /// <summary>
        /// Notifies that the selected item in the editor pane/structure tree has been changed.
        /// </summary>
        /// <param name="obj">The new object selected, or null if none.</param>
        public void NotifySelectedItemChanged(StructureTreeBaseItem obj)
        {
            currentSelectedItem = obj;
        }

        /// <summary>
        /// Notifies that a content class base class has been changed.
        /// </summary>
        /// <param name="item">The content class that has been changed (must be in tree structure).</param>
        /// <param name="newParent">The new parent of the class set.</param>
        public void NotifyTreeStructureBaseClassChanged(ContentClass item, ContentClass newParent)
        {
            // Only the inheritance layout reflects base classes. The other layouts ignore the
            // change.
            switch (treeDisplayKind)
            {
                case TreeDisplayKinds.ByInheritance:
                    //find the item in structure tree earlier
                    StructureTreeBaseItem classItem = root.FindItem(item);
                    // Both items must be in the tree. A missing one means the tree and the
                    // definitions have diverged.
                    if (classItem == null)
                    {
                        throw new InvalidOperationException("Internal error: corrupted tree structure!");
                    }

                    //find the new parent in structure tree
                    StructureTreeBaseItem parentItem = root.FindItem(newParent);
                    if (parentItem == null)
                    {
                        throw new InvalidOperationException("Internal error: corrupted tree structure!");
                    }

                    //move the item
                    if (classItem.Parent != parentItem)
                    {
                        // Moved only when the parent differs. The filter is then reapplied so the
                        // item obeys it in its new place.
                        parentItem.AddChild(classItem);
                    }

                    //refresh and refilter tree
                    parentItem.RefreshChildren();
                    if (root != null)
                    {
                        StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                    }

                    break;
                case TreeDisplayKinds.Alphabetically:
                case TreeDisplayKinds.ByNamespace:
                    break;
                default:
                    throw new InvalidOperationException("Unsupported tree display kind!");
            }
        }

        /// <summary>
        /// Notifies that the structure tree for this document might have been changed outside of the ViewModel -
        /// reload the tree.
        /// </summary>
        /// <param name="rebuildNeeded">Specifies whether the tree node child numbers were changed (as opposed to just having changed data). 
        /// If so, list will be rebuilt this way, and another method NotifyTreeStructureChanged is not needed.</param>
        public void NotifyTreeStructureChanged(bool rebuildNeeded)
        {
            // Always a full rebuild using the current layout and filter.
            LoadTreeStructure();
        }

        /// <summary>
        /// Notifies that a new object (which is to be considered root in structure tree) has been added to the ontology.
        /// </summary>
        /// <param name="addedObject">The object added to the ontology. Should not be a child in structure tree.</param>
        public void NotifyTreeStructureItemAdded(BaseObject addedObject)
        {
            // Without a tree nothing is updated. The next LoadTreeStructure builds the object from
            // the definitions.
            if (root != null)
            {
                if (addedObject is Enumeration)
                {
                    EnumerationTreeFolder parentItem = (EnumerationTreeFolder)root.FindFolder(typeof(EnumerationTreeFolder));
                    if (parentItem != null)
                    {
                        CreateEnumeration(addedObject as Enumeration, parentItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is Culture)
                {
                    CultureTreeFolder parentItem = (CultureTreeFolder)root.FindFolder(typeof(CultureTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as Culture);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is Diagram)
                {
                    DiagramTreeFolder parentItem = (DiagramTreeFolder)root.FindFolder(typeof(DiagramTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as Diagram);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is PropertyClass)
                {
                    PropertyClassTreeFolder parentItem = (PropertyClassTreeFolder)root.FindFolder(typeof(PropertyClassTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as PropertyClass);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is ContentClass)
                {

                    // Must mirror how CreateTreeStructure builds each layout, or the new class
                    // lands where a rebuild would not put it.
                    switch (treeDisplayKind)
                    {
                        case TreeDisplayKinds.Alphabetically:
                            {
                                ContentClassTreeFolder parentItem = (ContentClassTreeFolder)root.FindFolder(typeof(ContentClassTreeFolder));
                                CreateClass(addedObject as ContentClass,
                                    parentItem,
                                    true,
                                    false
                                );
                                parentItem.RefreshChildren();
                            }
                            break;
                        case TreeDisplayKinds.ByInheritance:
                            {
                                // This local root shadows the field. this.root is the whole tree;
                                // the local one is only the hierarchy folder.
                                ContentClassHierarchyTreeFolder root = (ContentClassHierarchyTreeFolder)this.root.FindFolder(typeof(ContentClassHierarchyTreeFolder));
                                // The class's item goes under its parent's item, found in the
                                // hierarchy folder. Properties are not added in this layout.
                                if ((addedObject as ContentClass).InheritGuid.Value != null)
                                {
                                    //some parent is specified

                                    //find it
                                    StructureTreeBaseItem newParent = root.FindItem((addedObject as ContentClass).InheritGuid.Value);

                                    CreateClass(addedObject as ContentClass,
                                        newParent,
                                        false,
                                        false
                                    );
                                    newParent.RefreshChildren();
                                }
                                else
                                {
                                    CreateClass(addedObject as ContentClass,
                                        root,
                                        false,
                                        false
                                    );
                                    root.RefreshChildren();
                                }

                                // The parent may be hidden by the filter (native items hidden),
                                // which hides the new class too until the filter shows the path.
                                StructureTreeFilter.Apply(this.root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                            }
                            break;
                        case TreeDisplayKinds.ByNamespace:
                            {
                                StructureTreeFolder parentItem = (StructureTreeFolder)root.FindFolder(typeof(ContentClassTreeFolder));

                                var contentClass = (addedObject as ContentClass);

                                parentItem = CreateNamespacePath(parentItem, contentClass);
                                CreateClass(contentClass, parentItem, true, false);
                            }
                            break;
                        default:
                            throw new InvalidOperationException("Unsupported tree display kind!");
                    }

                    return;
                }

                if (addedObject is Relation)
                {
                    RelationTreeFolder parentItem = (RelationTreeFolder)root.FindFolder(typeof(RelationTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as Relation);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is PropertyGroup)
                {
                    PropertyGroupTreeFolder parentItem = (PropertyGroupTreeFolder)root.FindFolder(typeof(PropertyGroupTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as PropertyGroup);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                if (addedObject is BaseScript)
                {
                    ScriptTreeFolder parentItem = (ScriptTreeFolder)root.FindFolder(typeof(ScriptTreeFolder));
                    if (parentItem != null)
                    {
                        StructureTreeBaseItem newItem = CreateItemFor(addedObject as BaseScript);
                        parentItem.AddChild(newItem);
                        parentItem.RefreshChildren();
                    }
                    return;
                }

                throw new InvalidOperationException(StringHelper.FillWith("Internal error: adding element of type {0} is currently unsupported!", addedObject.GetType()));
            }
        }

        /// <summary>
        /// Notifies that a new object (which is to be considered child in the structure tree) has been added to the ontology.
        /// </summary>
        /// <param name="parent">The parent of the child added.</param>
        /// <param name="addedObject">The object added to the ontology. Should not have a corresponding item in structure tree yet.</param>
        public void NotifyTreeStructureItemAdded(BaseObject parent, BaseObject addedObject)
        {
            if (root != null)
            {
                if (addedObject is EnumerationValue && parent is Enumeration)
                {
                    EnumerationTreeItem parentItem = (root.FindItem(parent) as EnumerationTreeItem);
                    if (parentItem == null)
                    {
                        throw new InvalidOperationException("Internal error: lacking element in the structure tree!");
                    }

                    StructureTreeBaseItem newItem = CreateItemFor(addedObject as EnumerationValue);
                    parentItem.AddChild(newItem);
                    parentItem.RefreshChildren();
                    return;
                }

                // Properties appear in the tree only in the flat and namespace layouts, where
                // classes are created with property children.
                if (addedObject is Property && parent is ContentClass)
                {
                    switch (treeDisplayKind)
                    {
                        case TreeDisplayKinds.ByInheritance:
                            //let method fall through and do nothing, properties not visible in this display mode
                            break;
                        case TreeDisplayKinds.Alphabetically:
                        case TreeDisplayKinds.ByNamespace:
                            ContentClassTreeItem parentItem = (root.FindItem(parent) as ContentClassTreeItem);
                            if (parentItem == null)
                            {
                                throw new InvalidOperationException("Internal error: lacking element in the structure tree!");
                            }

                            StructureTreeBaseItem newItem = CreateItemFor(addedObject as Property);
                            parentItem.AddChild(newItem);
                            parentItem.RefreshChildren();
                            break;
                        default:
                            throw new InvalidOperationException("Unsupported tree view kind!");
                    }

                    return;
                }

                throw new InvalidOperationException(StringHelper.FillWith("Internal error: adding element of type {0} (to parent {1}) is currently unsupported!", addedObject.GetType(), parent.GetType()));
            }
        }

        /// <summary>
        /// Notifies that an object in structure tree has been changed (i.e. its name or another crucial part has changed).
        /// </summary>
        /// <param name="changedObject">The object changed.</param>
        public void NotifyTreeStructureItemChanged(BaseObject changedObject)
        {
            if (root != null)
            {
                StructureTreeBaseItem item = root.FindItem(changedObject);

                if (item != null)
                {
                    item.NotifyChanged();

                    //refresh parent sorting as well
                    if (item.Parent != null)
                    {
                        // A rename can change the sort position, so the parent re-sorts.
                        item.Parent.RefreshChildren();
                    }
                }
            }
        }

        /// <summary>
        /// Notifies that an object has been removed and should be removed from the structure tree.
        /// </summary>
        /// <param name="removedObject">The object removed.</param>
        public void NotifyTreeStructureItemRemoved(BaseObject removedObject)
        {
            if (root != null)
            {
                StructureTreeBaseItem item = root.FindItem(removedObject);
                if (item != null)
                {
                    StructureTreeBaseItem parent = item.Parent;

                    if (parent != null)
                    {
                        parent.RemoveChild(item);
                        parent.RefreshChildren();
                    }
                }

                // Removing a class can leave its namespace folders empty. They are pruned so the
                // tree matches a fresh build.
                if (treeDisplayKind == TreeDisplayKinds.ByNamespace)
                {
                    ClearEmptyNamespaces();
                }
            }
        }



        /// <summary>
        /// Notifies that a namespace for a placed content class has changed.
        /// </summary>
        /// <param name="item">The content class whose namespace has changed.</param>
        public void NotifyTreeStructureNamespaceChanged(ContentClass item)
        {
            if (root != null && treeDisplayKind == TreeDisplayKinds.ByNamespace)
            {
                var contentClassFolder = (ContentClassTreeFolder)root.FindFolder(typeof(ContentClassTreeFolder));
                var classNode = root.FindItem(item);

                // This may create folders for the new namespace. If the class is already there,
                // nothing moves and no folder is cleaned.
                var parentFolder = CreateNamespacePath(contentClassFolder, item);
                if (classNode.Parent != parentFolder)
                {
                    // Moving out may empty the old folders, hence the cleanup. The filter is
                    // reapplied so the moved item obeys it.
                    parentFolder.AddChild(classNode);
                    ClearEmptyNamespaces();

                    if (root != null)
                    {
                        StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                    }
                }
            }
        }

        /// <summary>
        /// Notifies that an element has been moved from one position to another within a collection.
        /// </summary>
        /// <param name="parent">The parent of items in which move happened.</param>
        /// <param name="oldIndex">Index of the item before move.</param>
        /// <param name="newIndex">Item of the item after move.</param>
        public void NotifyTreeStructureItemMoved(BaseObject parent, int oldIndex, int newIndex)
        {
            // In the hierarchy layout a class item holds its subclasses, not its properties, so
            // there is nothing to move.
            if (root != null && treeDisplayKind != TreeDisplayKinds.ByInheritance)
            {
                StructureTreeBaseItem parentItem = root.FindItem(parent);
                if (parentItem != null)
                {
                    // Indices are positions in the parent's child list before and after the move.
                    parentItem.MoveChild(oldIndex, newIndex);
                    parentItem.RefreshChildren();
                }
            }
        }

        /// <summary>
        /// Opens the item related to an issue in the designer.
        /// </summary>
        /// <param name="obj">The issue related item to open.</param>
        public void OpenIssueRelatedItem(BaseObject obj)
        {
            //perform a rudimentary check on whether the object is not disposed / loaded in native definition (read only)
            if (obj == null || obj.IsDisposed || !obj.IsAttached)
            {
                // Deleted or detached objects, which issues may still reference after edits, are
                // refused before any editor is created.
                viewAccess.Show("Chosen element no longer exists!", "Ontology Designer", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            //try to open it
            bool succeeded = false;
            // Walks up the owners until one has an editor. An object without an editor of its own
            // opens its nearest owner that has one.
            while(!succeeded && obj != null)
            {
                if (TryOpenItem(obj))
                {
                    succeeded = true;
                }
                else
                {
                    obj = obj.GetParent();
                }
            }

            if (!succeeded)
            {
                // Reached only when no owner, up to the top, has an editor.
                throw new InvalidOperationException("Internal error: cannot open editor for object referenced by issue!");
            }
        }

        /// <summary>
        /// Opens an item for editing in the editor.
        /// </summary>
        /// <param name="value">Item to be opened.</param>
        public void OpenItem(BaseObject value)
        {
            DoOpenItem(value); //could be more tricky in the future, so separate the do phase into a separate method
        }

        /// <summary>
        /// Outputs a string to the output window.
        /// </summary>
        /// <param name="message">Message to be outputted.</param>
        public void OutputString(string message)
        {
            viewAccess.OutputString(message);
        }

        /// <summary>
        /// Processes given script.
        /// </summary>
        /// <param name="script">Script to be processed.</param>
        /// <param name="run">Determines whether the source should be run (true), or only checked for syntax errors (false).</param>
        /// <returns>True if source was processed without syntax errors, false otherwise.</returns>
        public bool ProcessScript(BaseScript script, bool run)
        {
            if (script is EmbeddedScript)
            {
                EmbeddedScript embeddedScript = (script as EmbeddedScript);
                return DoProcessScript(embeddedScript.Source.Value, embeddedScript.Language.Value, run);
            }

            if (script is InternalScript)
            {
                InternalScript internalScript = (script as InternalScript);
                // Single requires the stored Id to match exactly one repository script; otherwise
                // this throws.
                ScriptInfo scriptInfo = ScriptRepository.Scripts.Single(si => si.Id == internalScript.Id.Value);
                return DoProcessScript(scriptInfo.Source, scriptInfo.Language, run);
            }

            if (script is ProjectScript)
            {
                ProjectScript projectScript = (script as ProjectScript);

                // Project scripts are resolved relative to the folder that holds the project file.
                string path = Path.GetDirectoryName(document.Project.FullName);
                if (!path.EndsWith(@"\"))
                {
                    path += @"\";
                }
                path += projectScript.Path.ToString();

                if (File.Exists(path))
                {
                    string source = File.ReadAllText(path);
                    return DoProcessScript(source, projectScript.Language.Value, run);
                }
                else
                {
                    // A missing file is reported in the output and counts as failure, without
                    // throwing.
                    viewAccess.ClearOutput();
                    viewAccess.OutputString(StringHelper.FillWith("Cannot open script file: {0}", path));
                    return false;
                }
            }

            throw new InvalidOperationException("Unsupported script type!");
        }

        /// <summary>
        /// Shows a modal message box, parents it on associated view if needed.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A MessageBoxButton value that specifies which button or buttons to display.</param>
        /// <param name="icon">A MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        public MessageBoxResult Show(string messageBoxText, string caption = "Ontology Designer", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.Information)
        {
            return viewAccess.Show(messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// Shows the output window.
        /// </summary>
        public void ShowOutput()
        {
            viewAccess.ShowOutput();
        }
        #endregion

        #region ICommands

        /// <summary>
        /// Command that calls the About window.
        /// </summary>
        public ICommand AboutCommand { get; private set; }

        /// <summary>
        /// Command that adds a new content class.
        /// </summary>
        public ICommand AddContentClassCommand { get; private set; }

        /// <summary>
        /// Command that adds a new content class property.
        /// </summary>
        public ICommand AddContentClassPropertyCommand { get; private set; }

        /// <summary>
        /// Command that adds a new culture.
        /// </summary>
        public ICommand AddCultureCommand { get; private set; }

        /// <summary>
        /// Command that adds a new diagram.
        /// </summary>
        public ICommand AddDiagramCommand { get; private set; }

        /// <summary>
        /// Command that adds a new enumeration.
        /// </summary>
        public ICommand AddEnumerationCommand { get; private set; }

        /// <summary>
        /// Command that adds a new enumeration value.
        /// </summary>
        public ICommand AddEnumerationValueCommand { get; private set; }

        /// <summary>
        /// Command that adds a new property class.
        /// </summary>
        public ICommand AddPropertyClassCommand { get; private set; }

        /// <summary>
        /// Command that adds a new property group.
        /// </summary>
        public ICommand AddPropertyGroupCommand { get; private set; }

        /// <summary>
        /// Command that adds a new relation.
        /// </summary>
        public ICommand AddRelationCommand { get; private set; }

        /// <summary>
        /// Command that adds a new script.
        /// </summary>
        public ICommand AddScriptCommand { get; private set; }

        /// <summary>
        /// Command that adds a new item to a diagram.
        /// </summary>
        public ICommand AddToDiagramCommand { get; private set; }

        /// <summary>
        /// Command that deletes an item currently selected in the structure tree.
        /// </summary>
        public ICommand DeleteSelectedItemCommand { get; private set; }

        /// <summary>
        /// Command that handles double-click on issue or "open" button under issue list.
        /// </summary>
        public ICommand OpenIssueCommand { get; private set; }

        /// <summary>
        /// Command that opens an item currently selected in the structure tree.
        /// </summary>
        public ICommand OpenSelectedItemCommand { get; private set; }

        /// <summary>
        /// Command that runs all scripts marked to run.
        /// </summary>
        public ICommand RunActiveScriptsCommand { get; private set; }

        /// <summary>
        /// Command that runs the Ontology Merger tool or opens the vendor website if merger is not installed.
        /// </summary>
        public ICommand RunMergerCommand { get; private set; }
        
        /// <summary>
        /// Command that shows the Undo dialog
        /// </summary>
        public ICommand ShowUndoCommand { get; private set; }

        /// <summary>
        /// Command that verifies the loaded ontology.
        /// </summary>
        public ICommand VerifyOntologyCommand { get; private set; }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Event that is dispatched when one of the properties change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dispatches the PropertyChanged event.
        /// </summary>
        /// <param name="name">Name of the property that has changed (or an empty text to invalidate all the properties).</param>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Binding properties

        /// <summary>
        /// Gets whether there are any unsaved changes in the underlying document.
        /// </summary>
        public bool Changed
        {
            get
            {
                // False while no document is loaded.
                return document != null && document.Definition.Changed;
            }
        }

        /// <summary>
        /// Gets directly the current project's definition.
        /// </summary>
        public Definition Definition
        {
            get
            {
                if (document != null)
                {
                    return document.Definition;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets current document.
        /// </summary>
        public Document Document
        {
            get
            {
                return document;
            }
            set
            {
                // Setting the same document again does not reload it, but Document is still
                // announced.
                if (document != value)
                {
                    SetDocument(value);
                }

                OnPropertyChanged("Document");
            }
        }

        /// <summary>
        /// Gets the current Edited object view model.
        /// </summary>
        public BaseViewModel EditedObjectViewModel
        {
            get
            {
                return editedObjectViewModel;
            }
        }


        /// <summary>
        /// Gets or sets error message from textbox which is currently in error condition.
        /// Reset to null when condition is eliminated.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; OnPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// Gets the list of issues found so far in the ontology.
        /// </summary>
        public IEnumerable<IssueProxy> Issues
        {
            get
            {
                return issueProxies;
            }
        }

        /// <summary>
        /// Gets or sets whether native classes (i.e. built-in classes) will be displayed in the structure tree.
        /// </summary>
        public bool ShowNativeClasses
        {
            get
            {
                return showNativeClasses;
            }
            set
            {
                showNativeClasses = value;
                // Applied at once, without the delay used for filter text.
                if (root != null)
                {
                    StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                }
                OnPropertyChanged("ShowNativeClasses");
            }
        }

        /// <summary>
        /// Gets or sets whether classes from templates will be displayed in the structure tree.
        /// </summary>
        public bool ShowTemplateClasses
        {
            get
            {
                return showTemplateClasses;
            }
            set
            {
                showTemplateClasses = value;
                if (root != null)
                {
                    StructureTreeFilter.Apply(root, new StructureTreeFilterInfo(structureFilterText, showNativeClasses, showTemplateClasses));
                }
            }
        }

        /// <summary>
        /// Gets or sets a text to filter the structure tree.
        /// </summary>
        public string StructureFilterText
        {
            get
            {
                return structureFilterText;
            }
            set
            {
                // The tree is not filtered here. HandleTimerElapsed does it after the delay.
                structureFilterText = value;

                //stop & restart the timer (if needed)
                if (textFilterTimer.Enabled)
                {
                    textFilterTimer.Stop();
                }

                textFilterTimer.Start();

                OnPropertyChanged("StructureFilterText");
            }
        }

        /// <summary>
        /// Gets structure tree collection view, ready to be bound to a TreeView ItemsSource.
        /// </summary>
        public ICollectionView StructureView
        {
            get
            {
                if (root != null)
                {
                    return root.VisibleChildren;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the issue currently selected from the issue pane.
        /// </summary>
        public IssueProxy SelectedIssue
        {
            get
            {
                return selectedIssueProxy;
            }
            set
            {
                selectedIssueProxy = value;
                OnPropertyChanged("SelectedIssue");
            }
        }

        /// <summary>
        /// Gets the possible values of TreeDisplayKind as items of list.
        /// </summary>
        public IEnumerable<TreeDisplayKindContainer> TreeDisplayKindList
        {
            get
            {
                return treeDisplayKinds;
            }
        }

        /// <summary>
        /// Gets and sets the current Kind in which tree is viewed.
        /// </summary>
        public TreeDisplayKindContainer TreeDisplayKind
        {
            get
            {
                // Single throws if the current kind has no container or more than one.
                return treeDisplayKinds.Where(tdk => tdk.Kind == treeDisplayKind).Single();
            }
            set
            {
                SetTreeDisplayKind(value);
            }
        }

        /// <summary>
        /// Gets and sets whether issues are being displayed in the editor at the moment.
        /// </summary>
        public bool IssuesPaneVisible
        {
            get
            {
                return issuesPaneVisible;
            }
            set
            {
                issuesPaneVisible = value;
                OnPropertyChanged("IssuesPaneVisible");
            }
        }

        /// <summary>
        /// Gets history of items opened.
        /// </summary>
        public IEnumerable<HistoryEntry> History 
        { 
            get 
            { 
                return history;
            } 
        }

        
        #endregion

        public string GeneratePropertyPositions(ContentClass contentClass) //this is an intentional code duplication program needed to gather data from Editors project
        {
            POntology ontology = new POntology();
            try
            {
                // Native first, then project, then templates. Union drops repeats.
                foreach(var d in new Definition[] { document.NativeDefinition, document.Definition}.Union(document.Templates))
                {
                    PDefinition def = new PDefinition();
                    foreach(var cc in d.ContentClasses)
                    {
                        // A class without a base gets Guid.Empty as its ParentGuid.
                        PClass c = new PClass()
                        {
                            Guid = cc.Guid.Value,
                            IsChange = false,
                            IsInnerContent = (cc.ClassType.Value == ContentClassTypes.InnerContentClass || cc.ClassType.Value == ContentClassTypes.InnerContentInterface),
                            ParentGuid = cc.InheritGuid.Value == null ? Guid.Empty : cc.InheritGuid.Value.Guid.Value,
                            PropertyPositions = cc.PropertyPositions.Value,
                            Name = cc.ClassName.Value,
                            Namespace = cc.Namespace.Value,
                        };

                        foreach (var p in cc.Properties)
                        {
                            c.Properties.Add(p.CodeName.Value);
                        }

                        def.Classes.Add(c.Guid, c);
                    }

                    foreach (var cc in d.ContentClassChanges)
                    {
                        // Changes are keyed by their own Guid but carry the changed class's data.
                        PClass c = new PClass()
                        {
                           Guid = cc.Guid.Value,
                           IsChange = true,
                           IsInnerContent = (cc.ChangedClass.Value.ClassType.Value == ContentClassTypes.InnerContentClass || cc.ChangedClass.Value.ClassType.Value == ContentClassTypes.InnerContentInterface),
                           ParentGuid = cc.ChangedClass.Value.InheritGuid.Value == null ? Guid.Empty : cc.ChangedClass.Value.InheritGuid.Value.Guid.Value,
                           PropertyPositions = cc.ChangedClass.Value.PropertyPositions.Value,
                           Name = cc.ChangedClass.Value.ClassName.Value,
                           Namespace = cc.ChangedClass.Value.Namespace.Value
                        };
                        foreach (var p in cc.ChangedClass.Value.Properties)
                        {
                            c.Properties.Add(p.CodeName.Value);
                        }

                        def.Classes.Add(c.Guid, c);
                    }

                    foreach(var group in d.PropertyGroups)
                    {
                        def.PGroups.Add(group.Name.Value);
                    }

                    ontology.Definitions.Add(def);
                }

                return ontology.CalculatePropPositions()[contentClass.Guid.Value];
            }
            catch
            {
                // Any failure yields an empty string. This includes a class missing from the
                // result, a Guid added twice to one definition, or a null reached along the way.
                return "";
            }
        }

        #region Python related
        /// <summary>
        /// Forwards each compile error or warning reported by the DLR to the given action.
        /// </summary>
        private class PythonScriptErrorListener : ErrorListener
        {
            /// <summary>
            /// An action that shall be invoked on listener's callbacks.
            /// </summary>
            private Action<ScriptSource, string, SourceSpan, int, Severity> errorAction;
            
            /// <summary>
            /// Action that executes when error is reported to listener.
            /// </summary>
            /// <param name="source">Source code having error.</param>
            /// <param name="message">Message.</param>
            /// <param name="span">Position of error.</param>
            /// <param name="errorCode">Error code (language defined).</param>
            /// <param name="severity">Severity of error.</param>
            public override void ErrorReported(ScriptSource source, string message, SourceSpan span, int errorCode, Severity severity)
            {
                errorAction(source, message, span, errorCode, severity);
            }

            /// <summary>
            /// Initializes a new instance of the PythonScriptErrorListener class.
            /// </summary>
            /// <param name="errorAction">The action to invoke on error (or warning).</param>
            public PythonScriptErrorListener(Action<ScriptSource, string, SourceSpan, int, Severity> errorAction) 
            {
                if (errorAction == null)
                {
                    throw new ArgumentNullException("errorAction");
                }

                this.errorAction = errorAction;
            }
        }
        #endregion


        /// <summary>
        /// Creates a change for given item if none exist.
        /// </summary>
        /// <param name="obj">The object which to create change for.</param>
        /// <returns>The change created successfuly.</returns>
        public BaseObject CreateChangeFor(BaseObject obj)
        {
            if (obj is Relation)
            {
                Relation relation = obj as Relation;
                // Changes exist only for read-only items, with at most one per item in the project
                // definition.
                if ((relation.Metadata as DefinitionMetadata).IsReadOnly == false)
                {
                    throw new InvalidOperationException("Cannot create change for relation, it is not native!");
                }

                if (document.Definition.RelationChanges.Where(rc => rc.ChangedRelation.Value == relation).FirstOrDefault() != null)
                {
                    throw new InvalidOperationException("Cannot create change for relation, one already exists!");
                }

                RelationChange result = new RelationChange(false);

                // Adding the change and pointing it at the relation form one composite history
                // entry, so one undo step reverts both. EndCompositeHistory sits in finally so the
                // entry is closed even if a step throws.
                document.Definition.BeginCompositeHistory();
                try
                {
                    document.Definition.RelationChanges.Add(result);
                    result.ChangedRelation.Value = relation;
                }
                finally
                {
                    document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change to relation <b>{0}</b></p>", relation.ClassName.Value));
                }

                return result;
            }

            if (obj is Enumeration)
            {
                Enumeration enumeration = obj as Enumeration;
                if ((enumeration.Metadata as DefinitionMetadata).IsReadOnly == false)
                {
                    throw new InvalidOperationException("Cannot create change for enumeration, it is not native!");
                }

                if (document.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == enumeration).FirstOrDefault() != null)
                {
                    throw new InvalidOperationException("Cannot create change for enumeration, one already exists!");
                }

                EnumerationChange result = new EnumerationChange(false);

                // Composite history entry, as for relations.
                document.Definition.BeginCompositeHistory();
                try
                {
                    document.Definition.EnumerationChanges.Add(result);
                    result.ChangedEnumeration.Value = enumeration;
                }
                finally
                {
                    document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change to enumeration <b>{0}</b></p>", enumeration.CodeName.Value));
                }

                return result;
            }

            if (obj is EnumerationValue)
            {
                EnumerationValue enumerationValue = obj as EnumerationValue;
                if ((enumerationValue.Metadata as DefinitionMetadata).IsReadOnly == false)
                {
                    throw new InvalidOperationException("Cannot create change for enumeration value, it is not native!");
                }

                Enumeration enumeration = EnumerationValueHelper.GetParentEnumeration(enumerationValue);

                EnumerationChange change = document.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == enumeration).FirstOrDefault();

                if (change == null)
                {
                    // A value change lives inside the change of its enumeration. A missing
                    // enumeration change is created first, as its own history entry recorded
                    // before this one.
                    change = CreateChangeFor(enumeration) as EnumerationChange;
                }

                if (change.ValueChanges.Where(evc => evc.ChangedEnumerationValue.Value == enumerationValue).FirstOrDefault() != null)
                {
                    throw new InvalidOperationException("Cannot create change for enumeration value, one already exists!");
                }

                EnumerationValueChange result = new EnumerationValueChange(false);

                // Composite history entry, as for relations.
                document.Definition.BeginCompositeHistory();
                try
                {
                    change.ValueChanges.Add(result);
                    result.ChangedEnumerationValue.Value = enumerationValue;
                }
                finally
                {
                    document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change to enumeration value <b>{0}</b> of enumeration <b>{1}</b>.</p>", enumerationValue.CodeName.Value, enumeration.CodeName.Value));
                }

                return result;
            }

            if (obj is ContentClass)
            {
                ContentClass contentClass = obj as ContentClass;
                if ((contentClass.Metadata as DefinitionMetadata).IsReadOnly == false)
                {
                    throw new InvalidOperationException("Cannot create change for content class, it is not native!");
                }

                if (document.Definition.ContentClassChanges.Where(cc => cc.ChangedClass.Value == contentClass).FirstOrDefault() != null)
                {
                    throw new InvalidOperationException("Cannot create change for content class, one already exists!");
                }

                ContentClassChange result = new ContentClassChange(false);

                // Composite history entry, as for relations.
                document.Definition.BeginCompositeHistory();
                try
                {
                    document.Definition.ContentClassChanges.Add(result);
                    result.ChangedClass.Value = contentClass;
                }
                finally
                {
                    document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change to content class <b>{0}</b>.</p>", contentClass.ClassName.Value));
                }

                return result;
            }

            if (obj is Property)
            {
                Property property = obj as Property;
                if ((property.Metadata as DefinitionMetadata).IsReadOnly == false)
                {
                    throw new InvalidOperationException("Cannot create change for property, it is not native!");
                }

                ContentClass contentClass = PropertyHelper.GetParentClass(property);

                ContentClassChange classChange = document.Definition.ContentClassChanges.Where(ec => ec.ChangedClass.Value == contentClass).FirstOrDefault();

                if (classChange == null)
                {
                    // A property change lives inside the change of its class. A missing class
                    // change is created first, as its own history entry recorded before this one.
                    classChange = CreateChangeFor(contentClass) as ContentClassChange;
                }

                if (classChange.PropertyChanges.Where(evc => evc.ChangedProperty.Value == property).FirstOrDefault() != null)
                {
                    throw new InvalidOperationException("Cannot create change for enumeration value, one already exists!");
                }

                PropertyChange result = new PropertyChange(false);

                // Composite history entry, as for relations.
                document.Definition.BeginCompositeHistory();
                try
                {
                    classChange.PropertyChanges.Add(result);
                    result.ChangedProperty.Value = property;
                }
                finally
                {
                    document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change do property <b>{0}</b> of content class <b>{1}</b>.</p>", property.CodeName.Value, contentClass.ClassName.Value));
                }

                return result;
            }

            throw new InvalidOperationException("Unsupported item to create change for!");
        }

        /// <summary>
        /// Creates a property change for given property for given content class.
        /// </summary>
        /// <param name="property">Property to create change for.</param>
        /// <param name="contentClass">Content class to create change in.</param>
        /// <returns>The change requested.</returns>
        public InheritedPropertyChange CreatePropertyChangeFor(Property property, ContentClass contentClass)
        {
            ObjectHelper.CheckNotNull(property, "property");
            ObjectHelper.CheckNotNull(contentClass, "contentClass");

            // Only properties inherited from ancestors qualify, and a property declared on the
            // class itself throws. At most one change is allowed per property per class.
            if (contentClass.Properties.Contains(property))
            {
                throw new InvalidOperationException("Internal error: Cannot create inherited property change for non-inherited property!");
            }

            if (contentClass.InheritedPropertyChanges
                .Where(c => c.ChangedProperty.Value == property).FirstOrDefault() != null)
            {
                throw new InvalidOperationException("Cannot create change for property, one already exists!");
            }

            // Composite history entry, as in CreateChangeFor, so one undo step removes the change.
            document.Definition.BeginCompositeHistory();

            InheritedPropertyChange result = null;
            try
            {
                result = new InheritedPropertyChange(false);
            
                contentClass.InheritedPropertyChanges.Add(result);
                result.ChangedProperty.Value = property;
            }
            finally
            {
                document.Definition.EndCompositeHistory(StringHelper.FillWith("<p>Added a change to inherited property <b>{0}</b> of content class <b>{1}</b>.</p>", property.CodeName.Value, contentClass.ClassName.Value));
            }

            return result;
        }

        /// <summary>
        /// Deletes given change. Throws InvalidOperationException if it is not in the current project.
        /// </summary>
        /// <param name="change">The change which to delete.</param>
        public void DeleteChange(BaseObject change)
        {
            if (change is RelationChange)
            {
                RelationChange relationChange = change as RelationChange;
                if (document.Definition.RelationChanges.Contains(relationChange) == false)
                {
                    throw new InvalidOperationException("Internal error: change is not in the change list!");
                }

                document.Definition.RelationChanges.Remove(relationChange);
                return;

            }

            if (change is EnumerationChange)
            {
                EnumerationChange enumerationChange = change as EnumerationChange;
                if (document.Definition.EnumerationChanges.Contains(enumerationChange) == false)
                {
                    throw new InvalidOperationException("Internal error: change is not in the change list!");
                }

                document.Definition.EnumerationChanges.Remove(enumerationChange);
                return;
            }

            if (change is EnumerationValueChange)
            {
                EnumerationValueChange enumerationValueChange = change as EnumerationValueChange;
                
                // Value changes are reached through the change of the value's enumeration. That
                // change must exist and must hold this value change.
                EnumerationValue enumerationValue = enumerationValueChange.ChangedEnumerationValue.Value;
                Enumeration enumeration = EnumerationValueHelper.GetParentEnumeration(enumerationValue);
                EnumerationChange enumerationChange = document.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == enumeration).FirstOrDefault();
                if (enumerationChange == null)
                {
                    throw new InvalidOperationException("Internal error: corrupted definition structure!");
                }

                if (enumerationChange.ValueChanges.Contains(enumerationValueChange) == false)
                {
                    throw new InvalidOperationException("Internal error: value change is not in the value change list!");
                }

                enumerationChange.ValueChanges.Remove(enumerationValueChange);
                return;
            }

            if (change is ContentClassChange)
            {
                ContentClassChange contentClassChange = change as ContentClassChange;
                if (document.Definition.ContentClassChanges.Contains(contentClassChange) == false)
                {
                    throw new InvalidOperationException("Internal error: change is not in the change list!");
                }

                document.Definition.ContentClassChanges.Remove(contentClassChange);
                return;
            }

            if (change is PropertyChange)
            {
                PropertyChange propertyChange = change as PropertyChange;

                Property property = propertyChange.ChangedProperty.Value;
                // Property changes are reached through the change of the property's class. That
                // change must exist and must hold this property change.
                ContentClass contentClass = PropertyHelper.GetParentClass(property);

                ContentClassChange contentClassChange = document.Definition.ContentClassChanges.Where(ec => ec.ChangedClass.Value == contentClass).FirstOrDefault();
                if (contentClassChange == null)
                {
                    throw new InvalidOperationException("Internal error: corrupted definition structure!");
                }

                if (contentClassChange.PropertyChanges.Contains(propertyChange) == false)
                {
                    throw new InvalidOperationException("Internal error: value change is not in the value change list!");
                }

                contentClassChange.PropertyChanges.Remove(propertyChange);
                return;
            }

            if (change is InheritedPropertyChange)
            {
                InheritedPropertyChange propertyChange = change as InheritedPropertyChange;

                // Inherited property changes are removed from the collection that holds them, not
                // looked up through the definition.
                InheritedPropertyChanges recipient = propertyChange.ParentCollection as InheritedPropertyChanges;
                if (recipient == null)
                {
                    throw new InvalidOperationException("Internal error: corrupted definition structure!");
                }

                recipient.Remove(propertyChange);
                return;
            }

            throw new InvalidOperationException("Unsupported item to delete!");
        }
    }
}
