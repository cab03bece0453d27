/*
 * Wraps Options and exposes its OData section as a new ODataProxy on every read, so options lead
 * down through OData to its settings.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class OptionsProxy : BaseProxy<Options>, IOptionsProxy
    {
		private OptionsProxy( Options item, ProxyContext context ) : base( item, context )
		{
		}

		public static IOptionsProxy Create( Options item, ProxyContext context )
		{
			return new OptionsProxy( item, context );
		}

		public IODataProxy OData
		{
			get { return ODataProxy.Create( this.proxiedObject.OData, this.context ); }
		}
    }
}
