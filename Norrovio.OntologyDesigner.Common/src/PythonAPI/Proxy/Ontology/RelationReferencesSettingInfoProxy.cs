/*
 * Presents a relation references setting info to scripts through the same interface as
 * RelationReferencesSettingProxy. Create is the only way to build one. Value always gives the
 * collection returned by RelationReferenceCollectionProxy.CreateEmpty, so scripts see an empty
 * collection rather than null.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class RelationReferencesSettingInfoProxy : BaseSettingInfoProxy<RelationReferencesSettingInfo>, IRelationReferencesSettingProxy
	{
		private RelationReferencesSettingInfoProxy(RelationReferencesSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IRelationReferencesSettingProxy Create(RelationReferencesSettingInfo info, ProxyContext context)
		{
			return new RelationReferencesSettingInfoProxy(info, context);
		}

		public IRelationReferenceCollectionProxy Value { get { return RelationReferenceCollectionProxy.CreateEmpty(context); } }
	}
}
