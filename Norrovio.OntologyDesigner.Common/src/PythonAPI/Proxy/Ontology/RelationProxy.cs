/*
 * Chooses the relation proxy kind: read-only DefinitionMetadata yields a NativeRelationProxy, and
 * anything else yields a CustomRelationProxy.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public static class RelationProxy
    {
		public static IRelationProxy Create( Relation item, ProxyContext context )
		{
			if ( ( item.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				return NativeRelationProxy.Create( item, context );
			}
			else
			{
				return CustomRelationProxy.Create( item, context );
			}
		}
    }
}
