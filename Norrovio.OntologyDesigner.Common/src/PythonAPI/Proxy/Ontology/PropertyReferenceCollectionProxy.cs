/*
 * Presents a collection of property references as a collection of properties. Each fetched entry
 * is resolved to its referenced Property and wrapped through PropertyProxy.Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class PropertyReferenceCollectionProxy : BaseProxy<PropertyReferenceCollection>, IPropertyReferenceCollectionProxy
    {
		private PropertyReferenceCollectionProxy( PropertyReferenceCollection item, ProxyContext context ) : base( item, context )
		{
		}

		#region ICollectionProxy<IPropertyProxy> members

		public IEnumerator<IPropertyProxy> GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyProxy>( this );
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyProxy>( this );
		}

		#endregion

		public static PropertyReferenceCollectionProxy Create( PropertyReferenceCollection item, ProxyContext context )
		{
			return new PropertyReferenceCollectionProxy( item, context );
		}

		public IPropertyProxy GetItem( int index )
		{
			if ( index < 0 || index >= this.proxiedObject.Count )
			{
				throw new ArgumentOutOfRangeException( "index" );
			}

			// The reference entry itself is never exposed. Resolving ReferencedProperty first
			// means callers get the same native or custom proxy that PropertiesProxy would give
			// for that property.
			var property = this.proxiedObject[index].ReferencedProperty.Value;

			return PropertyProxy.Create( property, this.context );
		}

		public int Count
		{
			get { return this.proxiedObject.Count; }
		}
    }
}
