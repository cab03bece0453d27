/*
 * Wraps a stored relation references setting for scripts. On every read, Value wraps the setting's
 * Relations in a collection proxy through RelationReferenceCollectionProxy.Create, passing this
 * proxy's context along.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class RelationReferencesSettingProxy : BaseSettingProxy<RelationReferencesSetting>, IRelationReferencesSettingProxy
	{
		private RelationReferencesSettingProxy(RelationReferencesSetting setting, ProxyContext context)
			: base(setting, context) { }

		public static IRelationReferencesSettingProxy Create(RelationReferencesSetting setting, ProxyContext context)
		{
			return new RelationReferencesSettingProxy(setting, context);
		}

		public IRelationReferenceCollectionProxy Value { get { return RelationReferenceCollectionProxy.Create(proxiedObject.Relations, context); } }
	}
}
