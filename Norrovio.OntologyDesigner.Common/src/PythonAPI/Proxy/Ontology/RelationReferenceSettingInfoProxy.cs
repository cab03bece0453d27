/*
 * Presents a relation reference setting info to scripts through the same interface as
 * RelationReferenceSettingProxy. Create is the only way to build one. Value refers to no relation
 * and gives null.
 */
using Norrovio.OntologyDesigner.Specialized.Settings;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class RelationReferenceSettingInfoProxy : BaseSettingInfoProxy<RelationReferenceSettingInfo>, IRelationReferenceSettingProxy
	{
		private RelationReferenceSettingInfoProxy(RelationReferenceSettingInfo info, ProxyContext context)
			: base(info, context) { }

		public static IRelationReferenceSettingProxy Create(RelationReferenceSettingInfo info, ProxyContext context)
		{
			return new RelationReferenceSettingInfoProxy(info, context);
		}

		public IRelationProxy Value { get { return null; } }
	}
}
