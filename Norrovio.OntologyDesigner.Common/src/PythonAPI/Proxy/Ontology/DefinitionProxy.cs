/*
 * Exposes an ontology Definition to Python scripts. Each collection property wraps the matching
 * part of the definition in a new proxy on every access, string properties turn null into an empty
 * string, and Save passes the file name straight to the definition. GetClassesOrderedByInheritance
 * combines two private helpers: findAllRootClassesWithinDef climbs from each class to the root of
 * its chain inside this definition, and addDescendants then walks down from each root depth first,
 * so a base class is collected before the classes derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class DefinitionProxy : BaseProxy<Definition>, IDefinitionProxy
    {
        private DefinitionProxy(Definition definition, ProxyContext context) : base(definition, context) { }

        public void Save(string filename)
        {
            this.proxiedObject.Save(filename);
        }

        public static IDefinitionProxy Create(Definition definition, ProxyContext context)
        {
            return new DefinitionProxy(definition, context);
        }

        public ICulturesProxy Cultures
        { get { return CulturesProxy.Create(this.proxiedObject.Cultures, context); } }

        public IContentClassesProxy ContentClasses
        { get { return ContentClassesProxy.Create(this.proxiedObject.ContentClasses, context); } }

        /// <summary>
        /// Example: with A having no base, B deriving from A and C deriving from B, the only root
        /// is A and the classes are inserted as A, B, C.
        /// </summary>
        public IEnumerable<IContentClassProxy> GetClassesOrderedByInheritance()
        {
            // Keyed by Guid; ToDictionary throws if two content classes share a Guid.
            var allClasses = ContentClasses.ToDictionary(c => c.Guid, c => c);
            var rootClasses = findAllRootClassesWithinDef(allClasses);
            var orderedClasses = new Dictionary<Guid,IContentClassProxy>();
            // Each root starts the descent at recursion level 0.
            foreach (var rootClass in rootClasses) 
                addDescendants( rootClass.Value, orderedClasses, allClasses, 0 );
            return orderedClasses.Values;
        }

        private Dictionary<Guid, IContentClassProxy> findAllRootClassesWithinDef(Dictionary<Guid, IContentClassProxy> all)
        {
            var rootElements = new Dictionary<Guid, IContentClassProxy>();

            // For every class, climb base classes until one has no base or a base that is not in
            // this definition; that class is the root. A class whose base belongs to another
            // definition therefore counts as a root here.
            foreach (var node in all)
            {
                IContentClassProxy current = node.Value;
                const int MAX_DEPTH = 100;
                // The climb stops after 100 steps; a chain that does not end within that bound
                // adds no root for the starting class.
                for (int depth = 0; depth++ < MAX_DEPTH; )
                {
                    if (current.BaseClass == null || !all.ContainsKey(current.BaseClass.Guid))
                    {
                        // Many classes lead to the same root, so it is added only the first time.
                        if (!rootElements.ContainsKey(current.Guid))
                            rootElements.Add(current.Guid, current);
                        break;
                    }
                    current = current.BaseClass;
                }
            }
            return rootElements;
        }

        /// <summary>
        /// Adds baseClass, then recurses into every class in all whose base Guid equals baseClass's
        /// Guid. Each child lookup scans the whole dictionary once.
        /// </summary>
        private void addDescendants(IContentClassProxy baseClass, Dictionary<Guid, IContentClassProxy> desc, Dictionary<Guid, IContentClassProxy> all, int recurseLevel)
        {
            const int MAX_RECURSE_LEVEL = 20;
            // Levels 0 through 20 are added; classes more than 20 levels below their root are left
            // out of the result.
            if (recurseLevel > MAX_RECURSE_LEVEL ) return;

            if (!desc.ContainsKey(baseClass.Guid))
                desc.Add(baseClass.Guid, baseClass);

            foreach (var c in all.Values.Where(c => c.BaseClass != null && c.BaseClass.Guid == baseClass.Guid))
                addDescendants(c, desc, all, recurseLevel + 1);
        }

        public IEnumerationsProxy Enumerations
        { get { return EnumerationsProxy.Create(this.proxiedObject.Enumerations, context); } }

        public IPropertyClassesProxy PropertyClasses
        { get { return PropertyClassesProxy.Create(this.proxiedObject.PropertyClasses, context); } }

        public IPropertyGroupsProxy PropertyGroups
        { get { return PropertyGroupsProxy.Create(this.proxiedObject.PropertyGroups, context); } }

        public IRelationsProxy Relations
        { get { return RelationsProxy.Create(this.proxiedObject.Relations, context); } }

        public IOptionsProxy Options
        { get { return OptionsProxy.Create(this.proxiedObject.Options, context); } }

        /// <summary>
        /// A null name is returned as an empty string, as are the path properties below.
        /// </summary>
        public string Name
        { get { return this.proxiedObject.Name.Value ?? ""; } }

        public int Build
        { get { return this.proxiedObject.Build.Value; } }

        public string Type
        { get { return this.proxiedObject.Type.Value.ToString() ?? ""; } }

        public Guid Guid
        { get { return this.proxiedObject.Guid.Value; } }

        public string ControllerGenerationPath
        { get { return this.proxiedObject.ControllerGenerationPath.Value ?? ""; } }

        public string CoreModelGenerationPath
        { get { return this.proxiedObject.CoreModelGenerationPath.Value ?? ""; } }

        public string APIModelGenerationPath
        { get { return this.proxiedObject.APIModelGenerationPath.Value ?? ""; } }

        public bool GenerateTypescript
        { get { return this.proxiedObject.GenerateTypescript.Value; } }

        public string TypeScriptGenerationPath
        { get { return this.proxiedObject.TypeScriptGenerationPath.Value ?? ""; } }
    }
}
