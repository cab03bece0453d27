/*
 * Read-only view of a Lang that returns Name and Description with null mapped to "" and passes the
 * Lcid number through unchanged.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class LangProxy : BaseProxy<Lang>, ILangProxy
    {
		private LangProxy( Lang lang, ProxyContext context ) : base( lang, context )
		{
		}

		/// <summary>
		/// Returns the interface type, so callers see only ILangProxy members.
		/// </summary>
		public static ILangProxy Create( Lang lang, ProxyContext context )
		{
			return new LangProxy( lang, context );
		}

		public string Name
		{
			get { return this.proxiedObject.Name.Value ?? ""; }
		}

		public int Lcid
		{
			get { return this.proxiedObject.Lcid.Value; }
		}

		public string Description
		{
			get { return this.proxiedObject.Description.Value ?? ""; }
		}
    }
}
