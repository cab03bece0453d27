/*
 * Exposes a Relation's settings as plain read-only values by unwrapping each field's Value, with
 * null strings returned as "". Native and custom relation proxies inherit these getters and add
 * their own Globalization. The constructor is protected, so instances come only through those
 * subclasses.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
	public class BaseRelationProxy : BaseProxy<Relation>
	{
		/// <summary>
		/// Protected, so only derived proxies call this, and each of them runs its own IsReadOnly
		/// check on the relation's metadata.
		/// </summary>
		protected BaseRelationProxy( Relation item, ProxyContext context ) : base( item, context )
		{
		}

		public bool ChildByCult 
		{
			get { return this.proxiedObject.ChildByCult.Value; }
		}

		public bool ChildByRev
		{
			get { return this.proxiedObject.ChildByRev.Value; }
		}

		public IContentClassReferenceCollectionProxy Children { 
			// Nothing is cached: each read calls ContentClassReferenceCollectionProxy.Create again
			// over ClassGuidChildren with the same context.
			get { return ContentClassReferenceCollectionProxy.Create( this.proxiedObject.ClassGuidChildren, this.context ); }
		}

		public IContentClassReferenceCollectionProxy Parents
		{
			get { return ContentClassReferenceCollectionProxy.Create( this.proxiedObject.ClassGuidParents, this.context ); }
		}

		public string ClassName
		{
			// A null class name comes back as "", so callers never receive null here.
			get { return this.proxiedObject.ClassName.Value ?? ""; }
		}

		public bool DisallowLoops
		{
			get { return this.proxiedObject.DisallowLoops.Value; }
		}

		public Guid Guid
		{
			get { return this.proxiedObject.Guid.Value; }
		}

		public bool IsSymmetric
		{
			get { return this.proxiedObject.IsSymmetric.Value; }
		}

		public string NameChildren
		{
			get { return this.proxiedObject.NameChildren.Value ?? ""; }
		}

		public string NameParents
		{
			get { return this.proxiedObject.NameParents.Value ?? ""; }
		}

		public string Namespace
		{
			get { return this.proxiedObject.Namespace.Value ?? ""; }
		}

		public bool ParentByCult
		{
			get { return this.proxiedObject.ParentByCult.Value; }
		}

		public bool ParentByRev
		{
			get { return this.proxiedObject.ParentByRev.Value; }
		}

		public string RelationType
		{
			// The relation type is returned as text from ToString rather than as its own type.
			get { return this.proxiedObject.RelationType.Value.ToString() ?? ""; }
		}

		public string TableName
		{
			get { return this.proxiedObject.TableName.Value ?? ""; }
		}
	}
}
