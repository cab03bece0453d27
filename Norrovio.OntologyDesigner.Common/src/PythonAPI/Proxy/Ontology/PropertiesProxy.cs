/*
 * Presents a Properties collection as a countable, enumerable collection that can be looked up by
 * index, by code name or by Guid. Every lookup wraps the Property it finds through
 * PropertyProxy.Create. That call picks a native or a custom proxy from the property's metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    // The collection type, not the namespace Norrovio.OntologyDesigner.Common.Properties.
    using Properties = Norrovio.OntologyDesigner.Specialized.Ontology.Properties;

    public class PropertiesProxy : BaseProxy<Properties>, IPropertiesProxy
    {
		private PropertiesProxy( Properties properties, ProxyContext context ) : base( properties, context )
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

		public static PropertiesProxy Create( Properties properties, ProxyContext context )
		{
			return new PropertiesProxy( properties, context );
		}

		public int Count
		{
			get { return this.proxiedObject.Count; }
		}

		public IPropertyProxy GetItem( int index )
		{
			// An index outside 0 to Count-1 throws, whereas the name and Guid lookups return null
			// when nothing matches.
			if ( index < 0 || index >= this.proxiedObject.Count )
			{
				throw new ArgumentOutOfRangeException("index");
			}

			return PropertyProxy.Create( this.proxiedObject[index], this.context );
		}

		public IPropertyProxy GetItem( string name )
		{
			// CodeName is compared with string ==, an exact, case-sensitive ordinal match. If
			// several properties share a name, the first in collection order wins, and no match
			// returns null.
			var pWithName = from p in this.proxiedObject
							where p.CodeName.Value == name
							select p;

			var pFirst = pWithName.FirstOrDefault( );
			
			if ( pFirst != null)
			{
				return PropertyProxy.Create( pFirst, this.context );
			}

			return null;
		}

	    public IPropertyProxy GetItem(Guid guid)
	    {
			// Follows the same first-match-or-null rule as the name lookup, keyed on Guid instead.
			var pWithGuid = from p in this.proxiedObject
							where p.Guid.Value == guid
							select p;

			var pFirst = pWithGuid.FirstOrDefault();

			if (pFirst != null)
			{
				return PropertyProxy.Create(pFirst, this.context);
			}
			

			return null;
	    }
    }
}
