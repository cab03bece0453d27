/*
 * Wraps one ontology object together with the shared ProxyContext, so every proxy type can reach
 * both. Equality and hashing go through the wrapped object, so two proxies built separately for
 * the same object compare equal and hash alike.
 */
using System;

using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology {
    public class BaseProxy<T> where T: class {
        protected readonly ProxyContext context;
        protected readonly T proxiedObject;

        protected BaseProxy( T proxiedObject, ProxyContext context ) {
            ObjectHelper.CheckNotNull(proxiedObject, "proxiedObject");
            ObjectHelper.CheckNotNull(context, "context");

            this.proxiedObject = proxiedObject;
            this.context = context;
        }

        /// <summary>
        /// Equal only to another BaseProxy of the same T whose wrapped object is the same
        /// reference; anything else gives false.
        /// </summary>
        public override bool Equals( object obj ) {
            if( !(obj is BaseProxy<T>) ) {
                return false;
            }

            return (obj as BaseProxy<T>).proxiedObject == proxiedObject;
        }

        public override int GetHashCode() {
            return proxiedObject.GetHashCode();
        }

        /// <summary>
        /// Nulls are tested through object casts so this operator is not re-entered; two nulls
        /// count as equal.
        /// </summary>
        public static bool operator == ( BaseProxy<T> left, BaseProxy<T> right ) {
            if( (Object) left == null ) {
                return (Object) right == null;
            }

            if( (Object) right == null ) {
                return false;
            }

            if( (object) left == (object) right ) {
                return true;
            }

            return left.proxiedObject.Equals(right.proxiedObject);
        }

        public static bool operator != ( BaseProxy<T> left, BaseProxy<T> right ) {
            return !(left == right);
        }
    }
}
