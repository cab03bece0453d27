/*
 * Holds the two relation proxies that RelationProxy.Create picks from the metadata's IsReadOnly
 * flag. The native proxy takes the first RelationChange in the current definition whose
 * ChangedRelation equals the relation, and uses that change's Globalization when one is found. The
 * custom proxy always uses the relation's own Globalization. Each constructor throws
 * ArgumentException when the flag does not match its kind.
 */
using System;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class NativeRelationProxy : BaseRelationProxy, IRelationProxy
    {
		private RelationChange change;

		private NativeRelationProxy( Relation item, ProxyContext context ) : base( item, context )
		{
			if ( !( item.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				throw new ArgumentException( "item" );
			}

            // FirstOrDefault leaves change null when no change targets this relation, and
            // Globalization then falls back to the relation itself.
            this.change = (from rc in this.context.Definition.RelationChanges
                           where rc.ChangedRelation.Value == item
                           select rc).FirstOrDefault();
		}

		public static IRelationProxy Create( Relation item, ProxyContext context )
		{
			return new NativeRelationProxy( item, context );
		}

        public IGlobalizationProxy Globalization
        {
			get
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
        }
    }

	public class CustomRelationProxy : BaseRelationProxy, IRelationProxy
	{
		private CustomRelationProxy( Relation item, ProxyContext context ) : base( item, context )
		{
			if ( ( item.Metadata as DefinitionMetadata ).IsReadOnly )
			{
				throw new ArgumentException( "item" );
			}
		}

		public static IRelationProxy Create( Relation item, ProxyContext context )
		{
			return new CustomRelationProxy( item, context );
		}

		public IGlobalizationProxy Globalization
		{
			get
			{ return GlobalizationProxy.Create( this.proxiedObject.Globalization, this.context ); }
		}
	}
}
