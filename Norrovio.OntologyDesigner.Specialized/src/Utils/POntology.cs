/*
 * Holds an ontology as an ordered list of definitions and computes the final property layout of
 * each class. CalculatePropPositions runs three passes over all definitions, and each pass
 * finishes before the next starts. First, change entries are merged into the classes they target.
 * Next, each regular class pushes its layout down to itself and its descendants. Last, defaults
 * built from a base skeleton and the ancestors' property lists are combined under each class's own
 * layout. The passes rewrite PClass.PropertyPositions in place, so the classes change as a side
 * effect before the indented results are read out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    public class POntology
    {
        /// <summary>
        /// Scans definitions in list order and skips change entries, so a change entry sharing the
        /// id does not hide a regular class in a later definition.
        /// </summary>
        public PClass GetClass(Guid id)
        {
            foreach (PDefinition def in Definitions) {
                if (def.Classes.ContainsKey(id) && !def.Classes[id].IsChange) {
                    return def.Classes[id];
                }
            }
            return null;
        }

        public List<PDefinition> Definitions = new List<PDefinition>();

        /// <summary>
        /// Keyed by class Guid; when several definitions hold the same Guid, the first definition
        /// in list order supplies the text.
        /// </summary>
        public Dictionary<Guid, string> CalculatePropPositions()
        {
            calculatePropPositions(this);
            Dictionary<Guid, string> dicPropPos = new Dictionary<Guid, string>();
            foreach (PDefinition def in Definitions) {
                foreach (PClass @class in def.Classes.Values) {
                    if (!dicPropPos.ContainsKey(@class.Guid)) {
                        dicPropPos.Add(@class.Guid, PropertyPositions.Parse(@class.PropertyPositions).ToStringWithIndent());
                    }
                }
            }
            return dicPropPos;
        }

        private static void calculatePropPositions(POntology ont)
        {
            foreach (PDefinition def in ont.Definitions) {
                combineContentClass(ont, def);
            }
            foreach (PDefinition def in ont.Definitions) {
                combineContentClassPropertyPositions(ont, def);
            }
            foreach (PDefinition def in ont.Definitions) {
                addDefaultPropertyGroupsAndPositions(ont, def);
            }
        }

        private static void combineContentClass(POntology main, PDefinition def)
        {
            foreach (PClass @class in from c in def.Classes.Values
                                      where c.IsChange
                                      select c) {
                // ChangeGuid names the target; a target that is missing, or exists only as a
                // change entry, is skipped silently. The change entry's layout is passed as the
                // newer one, so its ordering wins over the target's.
                PClass mainClass = main.GetClass(@class.ChangeGuid);
                if (mainClass != null) {
                    mainClass.PropertyPositions = PropertyPositions.Combine(mainClass.PropertyPositions, @class.PropertyPositions).ToString();
                }
            }
        }

        private static void combineContentClassPropertyPositions(POntology main, PDefinition def)
        {
            foreach (PClass @class in def.Classes.Values) {
                if (!@class.IsChange) {
                    // With onlyIfMissing false, the class's whole layout is combined into itself
                    // and every descendant, acting as the newer layout.
                    addPropertyPositions(PropertyPositions.Parse(@class.PropertyPositions), main, @class, false);
                }
            }
        }

        private static void addDefaultPropertyGroupsAndPositions(POntology ont, PDefinition def)
        {
            foreach (PClass @class in def.Classes.Values) {
                PropertyPositions baseProp;
                // Inner-content classes get no Commands/Name/Main skeleton and, from
                // getDefaultPropPos, a flat property list instead of one group per ancestor.
                if (!@class.IsInnerContent) {
                    baseProp = getDefaultPropPosBase();
                }
                else {
                    baseProp = new PropertyPositions();
                }
                // get som fra de deklarerte klassene
                PropertyPositions decProp = getDefaultPropPos(ont, def, @class);
                // hent det som er manuelt satt på denne
                PropertyPositions userProp = PropertyPositions.Parse(@class.PropertyPositions);
                // kombiner det hele
                PropertyPositions combProp = PropertyPositions.Combine(PropertyPositions.Combine(decProp, baseProp), userProp);
                // Combine lets its second argument decide order: the skeleton reorders the
                // ancestor defaults, and the stored layout is applied last so it overrides both.
                @class.PropertyPositions = combProp.ToString();
            }
        }

        private static PropertyPositions getDefaultPropPosBase()
        {
            // Yields a root holding an empty Commands group, a Name group holding property Name,
            // and a Main group holding Options and Versions groups, each with a property of the
            // same name. The '#' prefix on groups keeps group Name and property Name apart under
            // name-based equality.
            StringBuilder sb = new StringBuilder();
            sb.Append("Commands(");
            sb.Append(")");
            sb.Append("Name(");
            sb.Append("Name");
            sb.Append(")");
            sb.Append("Main(");
                sb.Append("Options(");
                sb.Append("Options");
                sb.Append(")");
                sb.Append("Versions(");
                sb.Append("Versions");
                sb.Append(")");
            sb.Append(")");
            return PropertyPositions.Parse(sb.ToString());
        }

        private static PropertyPositions getDefaultPropPos(POntology ont, PDefinition def, PClass classDef)
        {
            StringBuilder sb = new StringBuilder();

            // For a class X with Properties [A, B] and no parent, this builds "Main(X( A B ) )": a
            // Main group holding one group per ancestor that declares properties, named by
            // TypeNameShort. With no such ancestor, Main is an empty group.
            if (!classDef.IsInnerContent) {
                sb.Append("Main(");
                foreach (PClass parent in classDef.GetAllParentsIncThis(ont)) {
                    if (parent.Properties.Count > 0) {
                        sb.Append(parent.TypeNameShort);
                        sb.Append("( ");
                        foreach (string prop in parent.Properties) {
                            sb.Append(prop);
                            sb.Append(" ");
                        }
                        sb.Append(") ");
                    }
                }
                sb.Append(")");
            }
            else {
                foreach (PClass parent in classDef.GetAllParentsIncThis(ont)) {
                    if (parent.Properties.Count > 0) {
                        foreach (string prop in parent.Properties) {
                            sb.Append(prop);
                            sb.Append(" ");
                        }
                    }
                }
            }

            return PropertyPositions.Parse(sb.ToString());
        }

        private static void addPropertyPositions(PropertyPositions pos, POntology combinedDef, PClass classDef, bool onlyIfMissing)
        {
            // Covers classDef itself and every descendant found across the whole ontology.
            foreach (PClass @class in classDef.GetAllDecIncThis(combinedDef)) {
                try {
                    if (onlyIfMissing) {
                        // Strips each property the class already has from the text form of pos
                        // before combining, so only missing ones are added.
                        string posT = pos.ToString();
                        UniqueList<string> cp = PropertyPositions.Parse(@class.PropertyPositions).GetProperties();
                        foreach (string current in pos.GetProperties()) {
                            if (cp.Contains(current)) {
                                posT = posT.Replace(current, "");
                            }
                        }
                        @class.PropertyPositions = PropertyPositions.Combine(@class.PropertyPositions, posT).ToString();
                    }
                    else {
                        @class.PropertyPositions = PropertyPositions.Combine(PropertyPositions.Parse(@class.PropertyPositions), pos).ToString();
                    }
                }
                catch {
                    // If Parse or Combine throws for a class, its layout is replaced wholesale by
                    // pos instead of aborting the pass.
                    @class.PropertyPositions = pos.ToString();
                }
            }
        }
    }
}
