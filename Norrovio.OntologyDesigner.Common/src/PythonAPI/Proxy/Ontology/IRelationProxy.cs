/*
 * Relation between content classes: parent and child class reference collections, names for each
 * side, table and class names, namespace, Guid and relation type, plus the flags IsSymmetric,
 * DisallowLoops, ChildByCult, ChildByRev, ParentByCult and ParentByRev.
 */
namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    using System;

    public interface IRelationProxy
    {
        bool ChildByCult { get; }
        bool ChildByRev { get; }
        IContentClassReferenceCollectionProxy Children { get; }
        IContentClassReferenceCollectionProxy Parents { get; }
        string ClassName { get; }
        bool DisallowLoops { get; }
        IGlobalizationProxy Globalization { get; }
        Guid Guid { get; }
        bool IsSymmetric { get; }
        string NameChildren { get; }
        string NameParents { get; }
        string Namespace { get; }
        bool ParentByCult { get; }
        bool ParentByRev { get; }
        string RelationType { get; }
        string TableName { get; }
    }
}
