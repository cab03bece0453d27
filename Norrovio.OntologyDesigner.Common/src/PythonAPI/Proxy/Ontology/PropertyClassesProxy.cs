/*
 * Wraps PropertyClasses so it can be counted, indexed and enumerated, creating a
 * PropertyClassProxy for an element only when that element is fetched. The private constructor
 * leaves Create as the only way in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class PropertyClassesProxy : BaseProxy<PropertyClasses>, IPropertyClassesProxy
    {
		private PropertyClassesProxy( PropertyClasses item, ProxyContext context ) : base( item, context )
		{
		}

		#region ICollectionProxy<IPropertyClassProxy> members

		public IEnumerator<IPropertyClassProxy> GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyClassProxy>( this );
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyClassProxy>( this );
		}

		#endregion

		public static PropertyClassesProxy Create( PropertyClasses item, ProxyContext context )
		{
			return new PropertyClassesProxy( item, context );
		}

		public IPropertyClassProxy GetItem( int index )
		{
			// Rejects a negative or past-the-end index with ArgumentOutOfRangeException naming
			// "index"; on an empty collection every index fails.
			if ( index < 0 || index >= this.proxiedObject.Count )
			{
				throw new ArgumentOutOfRangeException( "index" );
			}

			return PropertyClassProxy.Create( this.proxiedObject[ index ], this.context );
		}

		public int Count
		{
			get { return this.proxiedObject.Count; }
		}
    }
}
