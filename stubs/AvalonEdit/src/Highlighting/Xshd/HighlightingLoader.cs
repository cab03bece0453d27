// Stand-in for AvalonEdit's XSHD loader: reads the definition's name and its keywords.
using System;
using System.Collections.Generic;
using System.Xml;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            var document = new XmlDocument();
            document.Load(reader);
            var root = document.DocumentElement;
            if (root == null || root.LocalName != "SyntaxDefinition")
                throw new XmlException("An XSHD file has the root element SyntaxDefinition.");
            var keywords = new List<string>();
            foreach (XmlNode word in root.GetElementsByTagName("Word", root.NamespaceURI))
            {
                keywords.Add(word.InnerText.Trim());
            }
            // This stub keeps only the name and the Word texts and ignores the resolver, while
            // AvalonEdit builds full rules and colours from the file.
            return new XshdHighlightingDefinition(root.GetAttribute("name"), keywords);
        }
    }

    public class XshdHighlightingDefinition : IHighlightingDefinition
    {
        public XshdHighlightingDefinition(string name, IList<string> keywords)
        {
            Name = name;
            Keywords = keywords;
        }

        public string Name { get; private set; }

        public IList<string> Keywords { get; private set; }
    }
}
