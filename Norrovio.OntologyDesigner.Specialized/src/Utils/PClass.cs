/*
 * Describes one ontology class: its Guid, parent Guid, name, namespace, own property names and a
 * layout string. It also walks a POntology to collect the class's ancestors or descendants.
 * Lookups scan every definition of the ontology passed in. Both walks keep classes in a HashSet
 * that compares PClass by reference, so cyclic parent links end the walk instead of looping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    public class PClass
    {
        public Guid Guid;
        public bool IsChange;
        public Guid ChangeGuid;
        public Guid ParentGuid;
        public bool IsInnerContent;
        /// <summary>
        /// Layout text in the form read by PropertyPositions.Parse; POntology rewrites it in place
        /// while computing positions.
        /// </summary>
        public string PropertyPositions;
        public string Name;
        public string Namespace;
        public string TypeNameShort
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Namespace)) {
                    return this.Namespace + "." + this.Name;
                }
                return this.Name;
            }
        }
        public string TypeName
        {
            get
            {
                return "WAF.Engine.Content." + this.TypeNameShort;
            }
        }
        /// <summary>
        /// Returns the class from the first definition holding the id; unlike POntology.GetClass,
        /// it also returns change entries.
        /// </summary>
        public PClass GetClass(POntology ont, Guid id)
        {
            foreach (PDefinition def in ont.Definitions) {
                if (def.Classes.ContainsKey(id)) {
                    return def.Classes[id];
                }
            }
            return null;
        }
        public IEnumerable<PClass> GetAllParentsIncThis(POntology ont)
        {
            PClass @class = this;
            HashSet<PClass> visitedClasses = new HashSet<PClass>();
            // Stops when a ParentGuid matches no class or when a class comes round again, so a
            // parent loop ends after each class is added once.
            while (@class != null && !visitedClasses.Contains(@class)) {
                visitedClasses.Add(@class);
                @class = @class.GetClass(ont, @class.ParentGuid);
            }
            return visitedClasses;
        }
        public IEnumerable<PClass> GetAllDecIncThis(POntology ont)
        {
            HashSet<PClass> list = new HashSet<PClass>();
            this.buildListAllDecIncThis(this, ont, list);
            return list;
        }
        /// <summary>
        /// Depth-first: each call scans every class of every definition for children of pClass, and
        /// the Contains check keeps a class from being entered twice.
        /// </summary>
        private void buildListAllDecIncThis(PClass pClass, POntology ont, HashSet<PClass> list)
        {
            list.Add(pClass);
            foreach (PDefinition pDef in ont.Definitions) {
                foreach (PClass childClass in pDef.Classes.Values) {
                    if (childClass.ParentGuid == pClass.Guid && !list.Contains(childClass)) {
                        this.buildListAllDecIncThis(childClass, ont, list);
                    }
                }
            }
        }
        public List<string> Properties = new List<string>();
    }
}
