/*
 * Wraps PropertyGroups so it can be counted, indexed and enumerated, creating a PropertyGroupProxy
 * for an element only when that element is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class PropertyGroupsProxy : BaseProxy<PropertyGroups>, IPropertyGroupsProxy
	{
		private PropertyGroupsProxy( PropertyGroups item, ProxyContext context ) : base( item, context )
		{
		}

		#region ICollectionProxy<IPropertyGroupProxy> members

		/// <summary>
		/// Each call hands this proxy to a new CollectionProxyEnumerator instead of reusing an
		/// earlier enumerator.
		/// </summary>
		public IEnumerator<IPropertyGroupProxy> GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyGroupProxy>( this );
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IPropertyGroupProxy>( this );
		}

		#endregion

		public static PropertyGroupsProxy Create( PropertyGroups item, ProxyContext context )
		{
			return new PropertyGroupsProxy( item, context );
		}

		public IPropertyGroupProxy GetItem( int index )
		{
			// The index must lie in 0 to Count-1; otherwise ArgumentOutOfRangeException is thrown
			// and no proxy is created.
			if ( index < 0 || index >= this.proxiedObject.Count )
			{
				throw new ArgumentOutOfRangeException( "index" );
			}

			return PropertyGroupProxy.Create( this.proxiedObject[index], this.context );
		}

		public int Count
		{
			get { return this.proxiedObject.Count; }
		}
	}
}
