/*
 * Wraps a relation, possibly null, for display by its class name or (none), with a shared Comparer
 * that puts the null entry first and orders the rest by class name using string.Compare.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Data
{
    public class RelationInfo
    {
        private class RelationInfoComparer : IComparer<RelationInfo>
        {
            public int Compare(RelationInfo x, RelationInfo y)
            {
                // Two null entries compare equal, and a null entry sorts below every non-null one
                // from either side.
                if (x.Relation == null)
                {
                    return (y.Relation == null) ? 0 : -1;
                }
                if (y.Relation == null)
                {
                    return 1;
                }
                return string.Compare(x.Relation.ClassName.Value, y.Relation.ClassName.Value);
            }
        }

        public string DisplayName
        {
            get
            {
                return Relation == null ? "(none)" : Relation.ClassName.Value;
            }
        }

        public Relation Relation { get; private set; }

        public static IComparer<RelationInfo> Comparer { get; private set; }

        static RelationInfo()
        {
            Comparer = new RelationInfoComparer();
        }

        public RelationInfo(Relation relation)
        {
            Relation = relation;
        }         
    }
}
