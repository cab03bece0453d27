/*
 * Read-only view of a PropertyClass that returns its identity and naming values with null strings
 * as "", plus its globalization as a new proxy. Every template text goes through fixLineBreaks
 * before it is returned. Callers therefore get templates with tabs removed, CRLF turned into LF,
 * and line breaks trimmed from both ends.
 */
using System;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology
{
    public class PropertyClassProxy : BaseProxy<PropertyClass>, IPropertyClassProxy
    {
		private PropertyClassProxy( PropertyClass item, ProxyContext context ) : base( item, context )
		{
		}

		public static PropertyClassProxy Create( PropertyClass item, ProxyContext context )
		{
			return new PropertyClassProxy( item, context );
		}

		public string BaseClass
		{
			get { return this.proxiedObject.BaseClass.Value.ToString() ?? ""; }
		}

		public IGlobalizationProxy Globalization { 
			get { return GlobalizationProxy.Create( this.proxiedObject.Globalization, this.context ); } 
		}

        public Guid Guid {
            get { return this.proxiedObject.Guid.Value; }
        }

		public string Name {
			get {  return this.proxiedObject.Name.Value ?? ""; }
		}

		public string Namespace
		{
			get { return this.proxiedObject.Namespace.Value ?? ""; }
		}

		public bool IsSpecial { 
			get { return this.proxiedObject.IsSpecial.Value; } 
		}
	    /// <summary>
	    /// Removes every tab, turns each CRLF into LF, then trims CR and LF from both ends. For
	    /// example, "\r\n\tA\r\n\tB\r\n" becomes "\r\nA\r\nB\r\n", then "\nA\nB\n", then "A\nB". A
	    /// lone CR inside the text is kept.
	    /// </summary>
	    private string fixLineBreaks(string temp)
	    {
			temp = temp.Replace("\t", "");
			temp = temp.Replace("\r\n", "\n");

			temp = temp.TrimStart(new char[] { '\r', '\n' });
			temp = temp.TrimEnd(new char[] { '\r', '\n' });

			return temp;
	    }
		/// <summary>
		/// A null template becomes "" before normalising, so fixLineBreaks never receives null.
		/// </summary>
		public string Template {
		    get { return fixLineBreaks(this.proxiedObject.Template.Value ?? "");  }
		}

		public string TemplateAPI
		{
		    get { return fixLineBreaks(this.proxiedObject.TemplateAPI.Value ?? "");  }
		}

		public string TemplateTypeScript
		{
			get { return fixLineBreaks(this.proxiedObject.TemplateTypeScript.Value ?? ""); }
		}

		public string InterfaceTemplate
		{
			get { return fixLineBreaks(this.proxiedObject.InterfaceTemplate.Value ?? ""); }
		}

		public string ODataTemplate
		{
			get { return fixLineBreaks(this.proxiedObject.ODataTemplate.Value ?? ""); }
		}
    }
}
