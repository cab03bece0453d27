/*
 * Wraps enumerations for the Python API in one of two proxy types, chosen by whether the
 * enumeration's definition metadata is read-only. Both inherit CodeName, Guid, Namespace and
 * Values from BaseEnumerationProxy and differ only in Globalization: the native proxy looks up an
 * enumeration change recorded in the context's definition and prefers its globalization, while the
 * custom proxy reports the enumeration's own. Each constructor throws ArgumentException when given
 * the other kind, so the factory in EnumerationProxy is the way to pick one.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumerationProxy
    {
        /// <summary>
        /// Read-only metadata selects NativeEnumerationProxy; anything else selects
        /// CustomEnumerationProxy.
        /// </summary>
        public static IEnumerationProxy Create(Enumeration enumeration, ProxyContext context)
        {
            if (enumeration.Metadata.As<DefinitionMetadata>().IsReadOnly)
                return NativeEnumerationProxy.Create(enumeration, context);
            return CustomEnumerationProxy.Create(enumeration, context);
        }
    }

    public abstract class BaseEnumerationProxy : BaseProxy<Enumeration>
    {
        protected BaseEnumerationProxy(Enumeration item, ProxyContext context) : base(item, context) { }

        public string CodeName
        {
            get { return this.proxiedObject.CodeName.Value ?? ""; }
        }

        public Guid Guid
        {
            get { return this.proxiedObject.Guid.Value; }
        }

        public string Namespace
        {
            get { return this.proxiedObject.Namespace.Value ?? ""; }
        }

        /// <summary>
        /// Each access builds a new values proxy over the enumeration's EnumerationValues.
        /// </summary>
        public IEnumerationValuesProxy Values
        {
            get { return EnumerationValuesProxy.Create(this.proxiedObject.EnumerationValues, context); }
        }
    }

    public class NativeEnumerationProxy : BaseEnumerationProxy, IEnumerationProxy
    {
        private NativeEnumerationProxy(Enumeration enumeration, ProxyContext context) : base(enumeration, context)
        {
            if (!enumeration.Metadata.As<DefinitionMetadata>().IsReadOnly)
                throw new ArgumentException("enumeration");

            // Takes the first change whose ChangedEnumeration equals this enumeration, or null if
            // none is recorded. The lookup runs once here, so changes added to the definition
            // later are not picked up by this proxy.
            change = context.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == this.proxiedObject).FirstOrDefault();
        }

        private Specialized.Ontology.EnumerationChange change;

        public static IEnumerationProxy Create(Enumeration enumeration, ProxyContext context)
        {
            return new NativeEnumerationProxy(enumeration, context);
        }

        public IGlobalizationProxy Globalization
        {
            get
            {
                // A recorded change takes precedence over the globalization stored on the
                // read-only enumeration.
                if( change!=null ) return GlobalizationProxy.Create(change.Globalization, context);
                return GlobalizationProxy.Create(this.proxiedObject.Globalization, context);
            }
        }
    }

    public class CustomEnumerationProxy : BaseEnumerationProxy, IEnumerationProxy
    {
        private CustomEnumerationProxy(Enumeration enumeration, ProxyContext context) : base(enumeration, context)
        {
            if (enumeration.Metadata.As<DefinitionMetadata>().IsReadOnly)
                throw new ArgumentException("enumeration");
        }

        public static IEnumerationProxy Create(Enumeration enumeration, ProxyContext context)
        {
            return new CustomEnumerationProxy(enumeration, context);
        }

        public IGlobalizationProxy Globalization
        {
            get
            {
                return GlobalizationProxy.Create(this.proxiedObject.Globalization, context);
            }
        }
    }
}
