/*
 * Wraps a GlobalizedShortStrings collection so it can be counted, indexed and enumerated. Each
 * GlobalizedShortStringProxy is created only when its item is fetched. Instances come only from
 * Create, because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class GlobalizedShortStringsProxy : BaseProxy<GlobalizedShortStrings>, IGlobalizedShortStringsProxy
	{
		private GlobalizedShortStringsProxy( GlobalizedShortStrings item, ProxyContext context ) : base( item, context )
		{
		}

		#region ICollectionProxy<IGlobalizedShortStringProxy> members

		/// <summary>
		/// The generic and non-generic enumerators both hand this proxy to a new
		/// CollectionProxyEnumerator on every call.
		/// </summary>
		public IEnumerator<IGlobalizedShortStringProxy> GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IGlobalizedShortStringProxy>( this );
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator( )
		{
			return new CollectionProxyEnumerator<IGlobalizedShortStringProxy>( this );
		}

		#endregion

		public static GlobalizedShortStringsProxy Create( GlobalizedShortStrings item, ProxyContext context )
		{
			return new GlobalizedShortStringsProxy( item, context );
		}

		public IGlobalizedShortStringProxy GetItem( int index )
		{
			// Valid indices run from 0 to Count-1, so on an empty collection every index throws
			// ArgumentOutOfRangeException.
			if ( index < 0 || index >= this.proxiedObject.Count )
			{
				throw new ArgumentOutOfRangeException( "index" );
			}

			return GlobalizedShortStringProxy.Create( this.proxiedObject[index], this.context );
		}

		public int Count
		{
			get { return this.proxiedObject.Count; }
		}
	}
}
