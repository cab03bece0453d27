/*
 * Loads and owns the ontology definitions that make up one open document: the edited file, a
 * native definition and a list of template definitions. The constructor loads all three and merges
 * their load results. It then runs every resolver from those results, and each global resolver
 * sees the full set of definitions. If any step fails, every definition loaded so far is disposed
 * before the exception propagates. Dispose releases the same definitions. Save writes only the
 * edited definition and raises Saved afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common
{
    public class Document : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Path used by the parameterless Save; Rename changes it without writing anything.
        /// </summary>
        private string filename;
        /// <summary>
        /// The edited definition, created with false, unlike the native and template definitions,
        /// which are created with true.
        /// </summary>
        private Definition definition;
        /// <summary>
        /// Either loaded from the native path or, for a NativeDev document, created empty.
        /// </summary>
        private Definition nativeDefinition;
        /// <summary>
        /// Holds only definitions whose type is External; filled once by LoadTemplates and emptied
        /// by DoClearDefinitions.
        /// </summary>
        private readonly List<Definition> templates;
        private readonly SettingsRepository settingsRepository;
        private readonly IProject project;

        /// <summary>
        /// Used in place of LoadNative for NativeDev documents, so DoResolve still finds a native
        /// definition that is not null.
        /// </summary>
        private void CreateEmptyNative()
        {
            this.nativeDefinition = new Definition(true);
        }

        /// <summary>
        /// Requires that no native definition is loaded yet. If the file's type is not Native,
        /// the definition is disposed and the field reset to null before throwing, so no wrong
        /// definition stays held.
        /// </summary>
        private IEnumerable<ILoadResult> LoadNative(string path)
        {
            var loadResults = new List<ILoadResult>();

            if (this.nativeDefinition != null)
            {
                throw new InvalidOperationException("Internal error: native definition is already loaded!");
            }

            // The field is assigned before Load, so if Load throws, the constructor's catch still
            // reaches the definition through the field and disposes it.
            this.nativeDefinition = new Definition(true);

            // Load native definition
            var nativeLoadResult = this.nativeDefinition.Load(path);

            // Make sure that definition is native!
            if (this.nativeDefinition.Type.Value != DefinitionTypes.Native)
            {
                this.nativeDefinition.Dispose();
                this.nativeDefinition = null;
                throw new InvalidOperationException("Cannot load native definition: invalid type!");
            }

            // Returned as a one-item list so the caller can union it with the template results.
            loadResults.Add(nativeLoadResult);

            return loadResults;
        }

        /// <summary>
        /// Requires an empty template list. Only External (template) definitions are kept. Others are
        /// disposed and their load results dropped, so their resolvers never run.
        /// </summary>
        private IEnumerable<ILoadResult> LoadTemplates(IEnumerable<string> paths)
        {
            if (templates.Count > 0)
            {
                throw new IOException("Internal error: there are already loaded templates!");
            }

            var loadResults = new List<ILoadResult>();

            // Load templates
            foreach (var path in paths)
            {
                // Load template
                var template = new Definition(true);
                // Each template is loaded in full before its type is known, so a file that is not
                // External is still parsed once before it is dropped.
                var templateLoadResult = template.Load(path);

                // Ignore native templates
                if (template.Type.Value == DefinitionTypes.External)
                {
                    templates.Add(template);
                    loadResults.Add(templateLoadResult);
                }
                else
                {
                    template.Dispose();
                }
            }

            return loadResults;
        }

        /// <summary>
        /// Disposes every owned definition, then nulls the fields and clears the list, so a
        /// repeated call disposes nothing twice.
        /// </summary>
        private void DoClearDefinitions()
        {
            // Clear native definition
            if (this.nativeDefinition != null)
            {
                this.nativeDefinition.Dispose();
            }

            this.nativeDefinition = null;

            // Clear definition
            if (definition != null)
            {
                this.definition.Dispose();
            }

            this.definition = null;

            // Clear templates
            foreach (var template in templates)
            {
                template.Dispose();
            }

            templates.Clear();
        }

        /// <summary>
        /// Runs the resolvers of the given load results in their enumeration order: a local
        /// resolver works on its own, and a global one receives every owned definition.
        /// </summary>
        private void DoResolve(IEnumerable<ILoadResult> loadResults)
        {
            // An empty template list passes this check; the document and native definitions must
            // both be set.
            if (this.nativeDefinition == null ||
                this.definition == null ||
                templates == null)
            {
                throw new IOException("Internal error: Cannot resolve - one of required definitions is missing!");
            }

            // Templates come first, then the document and native definitions; Union drops any item
            // equal to an earlier one.
            var allDefinitions = templates
                .Union(new[] { definition, this.nativeDefinition })
                .ToArray();

            // Perform resolvers (locals first!)
            foreach (var resolver in loadResults.SelectMany(s => s.Resolvers))
            {
                if (resolver is ILocalResolver)
                {
                    (resolver as ILocalResolver).Resolve();
                }
                else if (resolver is IGlobalResolver)
                {
                    (resolver as IGlobalResolver).Resolve(allDefinitions);
                }
                else
                {
                    // A resolver that implements neither interface stops resolution here, and
                    // resolvers that have already run are not undone.
                    throw new IOException("Internal error: not recognized resolver!");
                }
            }
        }

        protected void OnPropertyChanged(string name)
        {
            // The event is raised only when a handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        protected void OnSaved()
        {
            if (this.Saved != null)
            {
                this.Saved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// newFilename must name an existing file, because it is opened to read its length, and
        /// project must not be null.
        /// </summary>
        public Document(string newFilename, IEnumerable<string> templatePaths, string nativePath, string settingsDefPath, IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            this.project = project;
            // Created before the try so that DoClearDefinitions in the catch can always iterate
            // it.
            this.templates = new List<Definition>();

            try
            {
                // Make sure that native definition exists
                if (!File.Exists(nativePath))
                {
                    throw new InvalidOperationException("Native definition file is missing!");
                }

                // Load document
                this.filename = newFilename;
                this.definition = new Definition(false);

                ILoadResult loadResult;
                long fileSize;
                // Opened only to read its length; FileMode.Open throws when the file does not
                // exist.
                using (var stream = new FileStream(this.filename, FileMode.Open))
                {
                    fileSize = stream.Length;
                }

                // An empty file becomes a new document with a default name and no load result, so
                // it adds no resolvers.
                if (fileSize > 0)
                {
                    loadResult = this.definition.Load(newFilename);
                }
                else
                {
                    this.definition.Name.Value = "MySite";
                    loadResult = null;
                }

                // Stays null for NativeDev documents, whose empty native definition has no load
                // result.
                IEnumerable<ILoadResult> nativeLoadResults = null;

                // Load Settings
                this.settingsRepository = new SettingsRepository(settingsDefPath);

                // A NativeDev document gets an empty native definition instead of the file at
                // nativePath, although that file must still exist.
                if (this.definition.Type.Value == DefinitionTypes.NativeDev)
                {
                    this.CreateEmptyNative();
                }
                else
                {
                    nativeLoadResults = this.LoadNative(nativePath);
                }

                // The merged results run in this order: templates, then the document's own result,
                // then the native result; Union also removes repeated items.
                var allLoadResults = this.LoadTemplates(templatePaths);

                if (loadResult != null)
                {
                    allLoadResults = allLoadResults.Union(new[] { loadResult });
                }

                if (nativeLoadResults != null)
                {
                    allLoadResults = allLoadResults.Union(nativeLoadResults);
                }

                // Resolve everything
                this.DoResolve(allLoadResults);
            }
            catch (Exception)
            {
                // Any failure disposes everything loaded so far; a bare throw keeps the original
                // stack trace.
                DoClearDefinitions();
                throw;
            }
        }

        public void Dispose()
        {
            this.DoClearDefinitions();
        }

        /// <summary>
        /// Writes to the current Filename and raises Saved only after Definition.Save returns, so a
        /// save that throws raises no event.
        /// </summary>
        public void Save()
        {
            this.definition.Save(this.filename);
            this.OnSaved();
        }

        /// <summary>
        /// Writes a copy to otherFilename while Filename stays unchanged, so a later Save() still
        /// targets the old path.
        /// </summary>
        public void Save(string otherFilename)
        {
            this.definition.Save(otherFilename);
            this.OnSaved();
        }

        /// <summary>
        /// Changes only the target of later Save calls; nothing is written and no PropertyChanged
        /// is raised.
        /// </summary>
        public void Rename(string newFilename)
        {
            this.filename = newFilename;
        }

        public event EventHandler Saved;
        public event PropertyChangedEventHandler PropertyChanged;

        public Definition Definition
        {
            get { return definition; }
        }

        public Definition NativeDefinition
        {
            get { return nativeDefinition; }
        }

        /// <summary>
        /// Exposes the internal list itself, so callers see the changes that DoClearDefinitions
        /// makes.
        /// </summary>
        public IReadOnlyList<Definition> Templates
        {
            get { return templates; }
        }

        public string Filename
        {
            get { return filename; }
        }
        
        public SettingsRepository SettingsRepository
        {
            get { return settingsRepository; }
        }

        public IProject Project
        {
            get { return project; }
        }
    }
}
