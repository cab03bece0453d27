/*
 * Lists the base class kinds a property can have. Each has an explicit value: zero for Empty and
 * negative for the rest, not in declaration order. DataValueRepository.GetRequirements builds data
 * values for some of them, while FileFolderProperty and the members from InnerContents to
 * Relatives get none.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Specialized.Ontology.Interfaces;

namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
    public enum PropertyBaseClassTypes
    {
        Empty = 0,
        CheckBoxProperty = -1,
        IntegerProperty = -2,
        FloatProperty = -3,
        ShortTextProperty = -4,
        LongTextProperty = -5,
        HTMLProperty = -6,
        DateTimeProperty = -9,
        ParentRelation = -27,
        ObjectProperty = -7,
        FileProperty = -8,
        FileFolderProperty = -12,
        InnerContents = -26,
        Parent = -20,
        Parents = -21,
        Child = -22,
        Children = -23,
        Relative = -24,
        Relatives = -25,
        EnumerationsProperty = -28
    }
}
