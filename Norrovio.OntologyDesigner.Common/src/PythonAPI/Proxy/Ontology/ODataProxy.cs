/*
 * Wraps an OData object and exposes only its Settings, building a new SettingsProxy on every read;
 * the protected constructor allows subclasses.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class ODataProxy : BaseProxy<OData>, IODataProxy
	{
		protected ODataProxy( OData oData, ProxyContext context ) : base( oData, context )
		{
		}

		public static IODataProxy Create( OData oData, ProxyContext context )
		{
			return new ODataProxy( oData, context );
		}

		public ISettingsProxy Settings
		{
			get { return SettingsProxy.Create( this.proxiedObject.Settings, this.context ); }
		}
	}
}
