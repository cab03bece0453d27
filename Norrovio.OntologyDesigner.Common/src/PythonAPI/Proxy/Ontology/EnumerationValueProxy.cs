/*
 * Wraps enumeration values for the Python API in one of two proxy types, chosen by whether the
 * value's definition metadata is read-only. Both inherit CodeName, Guid and the numeric Value from
 * BaseEnumerationValueProxy. The native proxy finds the owning enumeration, then the enumeration
 * change recorded for it in the context's definition, then the value change inside it, and prefers
 * that change's globalization. The custom proxy always reports the value's own globalization. Each
 * constructor throws ArgumentException when given the other kind.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Common=Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class EnumerationValueProxy
    {
        /// <summary>
        /// Read-only metadata selects NativeEnumerationValueProxy; anything else selects
        /// CustomEnumerationValueProxy.
        /// </summary>
        public static IEnumerationValueProxy Create(EnumerationValue value, ProxyContext context)
        {
            if (value.Metadata.As<DefinitionMetadata>().IsReadOnly)
                return NativeEnumerationValueProxy.Create(value, context);
            return CustomEnumerationValueProxy.Create(value, context);
        }
    }

    public class BaseEnumerationValueProxy : BaseProxy<EnumerationValue>
    {
        protected BaseEnumerationValueProxy(EnumerationValue item, ProxyContext context) : base(item, context) { }

        public string CodeName
        {
            get { return this.proxiedObject.CodeName.Value ?? ""; }
        }

        public Guid Guid
        {
            get { return this.proxiedObject.Guid.Value; }
        }

        public int Value
        {
            get { return this.proxiedObject.Value.Value; }
        }
    }

    public class NativeEnumerationValueProxy : BaseEnumerationValueProxy, IEnumerationValueProxy
    {
        private NativeEnumerationValueProxy(EnumerationValue value, ProxyContext context) : base(value, context)
        {
            if (!value.Metadata.As<DefinitionMetadata>().IsReadOnly)
                throw new ArgumentException("value");

            change = null;
            // Walks from the value to its parent EnumerationValues collection, then to that
            // collection's parent Enumeration; a null result ends in InvalidOperationException.
            var enumeration = value.Traverse(v => v.ParentCollection.As<EnumerationValues>()).Traverse(ev => ev.Parent.As<Enumeration>());
            if (enumeration == null) throw new InvalidOperationException("Internal error: corrupted ontology structure!");
            // Two steps: the first enumeration change for the owning enumeration, then the first
            // of its ValueChanges for this value. If either step finds nothing, change stays null.
            // The lookup runs once, at construction.
            var enumerationChange = context.Definition.EnumerationChanges.Where(ec => ec.ChangedEnumeration.Value == enumeration).FirstOrDefault();
            if (enumerationChange != null)
                change = enumerationChange.ValueChanges.Where(vc => vc.ChangedEnumerationValue.Value == value).FirstOrDefault();
        }

        private Specialized.Ontology.EnumerationValueChange change;

        public static IEnumerationValueProxy Create(EnumerationValue value, ProxyContext context)
        {
            return new NativeEnumerationValueProxy(value, context);
        }

        public IGlobalizationProxy Globalization
        {
            get
            {
                // A recorded value change takes precedence over the globalization stored on the
                // read-only value.
                if (change != null) return GlobalizationProxy.Create(change.Globalization, context);
                return GlobalizationProxy.Create(this.proxiedObject.Globalization, context);
            }
        }
    }

    public class CustomEnumerationValueProxy : BaseEnumerationValueProxy, IEnumerationValueProxy
    {
        private CustomEnumerationValueProxy(EnumerationValue value, ProxyContext context) : base(value, context)
        {
            if (value.Metadata.As<DefinitionMetadata>().IsReadOnly)
                throw new ArgumentException("value");
        }

        public static IEnumerationValueProxy Create(EnumerationValue value, ProxyContext context)
        {
            return new CustomEnumerationValueProxy(value, context);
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
