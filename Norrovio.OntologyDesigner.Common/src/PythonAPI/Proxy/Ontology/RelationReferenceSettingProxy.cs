/*
 * Wraps a stored relation reference setting for scripts. On every read, Value takes the inner
 * value of the setting's Value wrapper and wraps that relation with RelationProxy.Create, using
 * the same context.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class RelationReferenceSettingProxy : BaseSettingProxy<RelationReferenceSetting>, IRelationReferenceSettingProxy
	{
		private RelationReferenceSettingProxy(RelationReferenceSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IRelationReferenceSettingProxy Create(RelationReferenceSetting setting, ProxyContext context)
		{
			return new RelationReferenceSettingProxy(setting, context);
		}

		public IRelationProxy Value { get { return RelationProxy.Create(proxiedObject.Value.Value, context); } }
	}
}
