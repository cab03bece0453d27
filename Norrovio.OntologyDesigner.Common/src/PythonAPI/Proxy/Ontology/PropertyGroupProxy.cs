/*
 * Read-only view of a PropertyGroup that returns its Guid and Name, its Type as text, and its
 * Globalization, Settings and RuntimeSettings. Each of the last three is wrapped in a new proxy on
 * every read.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyGroupProxy : BaseProxy<PropertyGroup>, IPropertyGroupProxy
	{
		private PropertyGroupProxy( PropertyGroup item, ProxyContext context ) : base( item, context )
		{
		}

		public static PropertyGroupProxy Create( PropertyGroup item, ProxyContext context )
		{
			return new PropertyGroupProxy( item, context );
		}

		public IGlobalizationProxy Globalization
		{
			get { return GlobalizationProxy.Create( this.proxiedObject.Globalization, this.context ); }
		}

		public Guid Guid
		{
			get { return this.proxiedObject.Guid.Value; }
		}

		public string Name
		{
			get { return this.proxiedObject.Name.Value ?? ""; }
		}

		public ISettingsProxy Settings
		{
			get { return SettingsProxy.Create( this.proxiedObject.Settings, this.context ); }
		}

		public ISettingsProxy RuntimeSettings
		{
			get { return SettingsProxy.Create( this.proxiedObject.RuntimeSettings, this.context ); }
		}

		public string Type
		{
			// Type is rendered through ToString, so callers receive text rather than the type's
			// own value.
			get { return this.proxiedObject.Type.ToString() ?? ""; }
		}
	}
}
