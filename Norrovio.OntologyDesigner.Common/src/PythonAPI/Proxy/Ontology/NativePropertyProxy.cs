/*
 * Holds the two property proxies that PropertyProxy.Create picks from the metadata's IsReadOnly
 * flag: read-only properties get NativePropertyProxy and the rest get CustomPropertyProxy. The
 * native proxy searches the context's current definition once, at construction, for a
 * PropertyChange recorded against the property. When it finds one, it reports that change's
 * Globalization and LoadByDefault instead of the property's own. The custom proxy always reads
 * these from the property directly.
 */
using System;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	// The collection type, not the namespace Norrovio.OntologyDesigner.Common.Properties.
	using Properties = Norrovio.OntologyDesigner.Specialized.Ontology.Properties;

    public class NativePropertyProxy : PropertyProxy, IPropertyProxy
    {
		/// <summary>
		/// Stays null when the current definition records no change for this property. It is
		/// assigned only in the constructor.
		/// </summary>
		private PropertyChange change;

		private IGlobalizationProxy GetGlobalization( )
		{
			if ( change != null )
			{
				return GlobalizationProxy.Create( this.change.Globalization, this.context );
			}
			else
			{
				return GlobalizationProxy.Create( this.proxiedObject.Globalization, this.context );
			}
		}

		private bool GetLoadByDefault( )
		{
			if ( change != null )
			{
				return change.LoadByDefault.Value;
			}
			else
			{
				return proxiedObject.LoadByDefault.Value;
			}
		}

		private NativePropertyProxy( Property property, ProxyContext context ) : base( property, context )
		{
			if ( !( property.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				throw new ArgumentException( "property");
			}

			// Walks up from the property to its Properties collection and then to the ContentClass
			// that holds it. If the walk yields no ContentClass, construction stops with an
			// InvalidOperationException.
			ContentClass ownerClass = property.Traverse( p => p.ParentCollection as Properties ).Traverse( p => p.Parent as ContentClass );
			if ( ownerClass == null)
			{
				throw new InvalidOperationException ( "Internal error: corrupted ontology structure!" );
			}

			this.change = null;

			// Changes are found in two steps: first the class change whose ChangedClass equals the
			// owner class, then within it the change whose ChangedProperty equals this property.
			// FirstOrDefault takes the first match at each step, so later duplicates are ignored.
			var classChange = (from cc in this.context.Definition.ContentClassChanges
							where cc.ChangedClass.Value == ownerClass
							select cc).FirstOrDefault();

			if ( classChange != null )
			{
				var propChange = ( from propertyChange in classChange.PropertyChanges
									where propertyChange.ChangedProperty.Value == property
									select propertyChange ).FirstOrDefault();
				if ( propChange != null )
				{
					this.change = propChange;
				}
			}

		}

		public static NativePropertyProxy Create(Property property, ProxyContext context)
		{
			// Repeats the constructor's read-only check before any object is created, throwing
			// ArgumentException for custom properties.
			if ( !( property.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				throw new ArgumentException("property");
			}
			return new NativePropertyProxy( property, context );
		}
		
		public IGlobalizationProxy Globalization
		{
			get { return this.GetGlobalization( ); }
		}

		public bool LoadByDefault
		{
			get { return this.GetLoadByDefault( ); }
		}
    }

	public class CustomPropertyProxy : PropertyProxy, IPropertyProxy
	{
		private CustomPropertyProxy( Property property, ProxyContext context ) : base( property, context )
		{
		}

		public static CustomPropertyProxy Create( Property property, ProxyContext context)
		{
			if ( ( property.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				throw new ArgumentException( "property" );
			}

			return new CustomPropertyProxy( property, context );
		}

		public IGlobalizationProxy Globalization
		{
			get { return GlobalizationProxy.Create( this.proxiedObject.Globalization, this.context ); }
		}

		public bool LoadByDefault
		{
			get { return this.proxiedObject.LoadByDefault.Value; }
		}
	}


}
