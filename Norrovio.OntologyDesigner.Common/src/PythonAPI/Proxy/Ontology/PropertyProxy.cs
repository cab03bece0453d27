/*
 * Abstract base for property proxies. Create returns a NativePropertyProxy when the property's
 * DefinitionMetadata is read-only and a CustomPropertyProxy otherwise, and this class supplies the
 * getters both kinds share.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public abstract class PropertyProxy : BaseProxy<Property>
	{
		protected PropertyProxy( Property property, ProxyContext context ) : base( property, context )
		{
		}

		public static IPropertyProxy Create( Property property, ProxyContext context )
		{
			// The subclass Create methods check the same flag and throw on a mismatch, so this
			// branch must stay in step with them.
			if ( ( property.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				return NativePropertyProxy.Create( property, context );
			}
			else
			{
				return CustomPropertyProxy.Create( property, context );
			}
		}

		public string CodeName
		{
			get { return this.proxiedObject.CodeName.Value ?? ""; }
		}

		public Guid Guid
		{
			get { return this.proxiedObject.Guid.Value; }
		}

		public ISettingsProxy Settings
		{
			get { return SettingsProxy.Create( this.proxiedObject.Settings, this.context ); }
		}

		public ISettingsProxy RuntimeSettings
		{
			get { return SettingsProxy.Create( this.proxiedObject.RuntimeSettings, this.context ); }
		}

		public IDataValuesProxy DataValues
		{
			get { return DataValuesProxy.Create( this.proxiedObject.DataValues, this.context ); }
		}

		public IPropertyClassProxy PropertyClass
		{
			// PropertyClassGuid.Value is handed straight to PropertyClassProxy.Create, which takes
			// a PropertyClass object.
			get { return PropertyClassProxy.Create( this.proxiedObject.PropertyClassGuid.Value, this.context ); }
		}
	}

}
