/*
 * Writes three small definition XML texts to a unique temp folder, loads each into a Definition
 * and resolves every reference between them. The files are deliberately loaded template, document,
 * native, which is not the order the references point in; all resolvers from the three load
 * results are collected first and run only afterwards, so each target class exists by the time any
 * resolver looks for it. Native and Template are constructed with true and Document with false,
 * which the tests rely on for the read-only checks. PathOf and Write let tests put more files in
 * the same folder, and Dispose deletes the whole folder after the definitions are disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology.Resolvers.Interfaces;

namespace Norrovio.OntologyDesigner.Tests.Base
{
    /// <summary>
    /// A native definition, a template and a document written to a temp folder and loaded and
    /// resolved the way Document does it.
    /// </summary>
    public sealed class TestDefinitions : IDisposable
    {
        /// <summary>
        /// Guids shared by the XML texts below and by the tests that assert on saved output.
        /// </summary>
        public const string NativeClass = "0a000000-0000-0000-0000-000000000001";
        public const string NativeProperty = "0a000000-0000-0000-0000-000000000002";
        public const string NativePropertyClass = "0a000000-0000-0000-0000-000000000003";
        public const string TemplateClass = "0b000000-0000-0000-0000-000000000001";
        public const string DocumentClass = "0c000000-0000-0000-0000-000000000001";

        /// <summary>
        /// The native definition: one class Base with one property Id, and one property class
        /// String that the document's Title property points at.
        /// </summary>
        public const string NativeXml =
            "<Definition Name='Native' Type='2' Guid='0a000000-0000-0000-0000-000000000000'>" +
            "<ContentClasses><ContentClass Guid='" + NativeClass + "' ClassName='Base'>" +
            "<Properties><Property Guid='" + NativeProperty + "'><CodeName>Id</CodeName></Property></Properties>" +
            "</ContentClass></ContentClasses>" +
            "<PropertyClasses><PropertyClass Guid='" + NativePropertyClass + "'><Name>String</Name></PropertyClass></PropertyClasses>" +
            "</Definition>";

        /// <summary>
        /// The template: one class Page whose InheritGuid names the native class, linking template
        /// to native.
        /// </summary>
        public const string TemplateXml =
            "<Definition Name='Template' Type='0' Guid='0b000000-0000-0000-0000-000000000000'>" +
            "<ContentClasses><ContentClass Guid='" + TemplateClass + "' ClassName='Page'>" +
            "<InheritGuid>" + NativeClass + "</InheritGuid></ContentClass></ContentClasses>" +
            "</Definition>";

        /// <summary>
        /// The document uses every cross-definition reference: inheritance into the template, a
        /// property class and a class change into the native definition, a relation whose children
        /// reference the native class, and an embedded script. Title carries the bare text "false"
        /// and its Lang the bare text "The title", which the tests read back as LoadByDefault and
        /// Description.
        /// </summary>
        public const string DocumentXml =
            "<Definition Name='Site' Build='7' Type='1' Guid='0c000000-0000-0000-0000-000000000000'>" +
            "<ContentClasses><ContentClass Guid='" + DocumentClass + "' ClassName='News'>" +
            "<ClassType>1</ClassType><InheritGuid>" + TemplateClass + "</InheritGuid>" +
            "<Properties><Property Guid='0c000000-0000-0000-0000-000000000002'>" +
            "<CodeName>Title</CodeName><PropertyClassGuid>" + NativePropertyClass + "</PropertyClassGuid>false" +
            "<Globalization><Lang><LCID>1033</LCID><Name>en</Name>The title</Lang></Globalization></Property>" +
            "<Property Guid='0c000000-0000-0000-0000-000000000003'><CodeName>Body</CodeName></Property></Properties>" +
            "</ContentClass></ContentClasses>" +
            "<ContentClassChanges><ContentClassChange ChangeGuid='" + NativeClass + "' Guid='0c000000-0000-0000-0000-000000000004'>" +
            "<PropertyChanges><PropertyChange Guid='0c000000-0000-0000-0000-000000000005'><ChangeGuid>" + NativeProperty + "</ChangeGuid></PropertyChange></PropertyChanges>" +
            "</ContentClassChange></ContentClassChanges>" +
            "<Relations><Relation Guid='0c000000-0000-0000-0000-000000000007'><ClassName>Links</ClassName><IsSymmetric>true</IsSymmetric>" +
            "<ClassGuidChildren><ClassReference><ClassGuid>" + NativeClass + "</ClassGuid></ClassReference></ClassGuidChildren></Relation></Relations>" +
            "<Scripts><EmbeddedScript Guid='0c000000-0000-0000-0000-000000000006'><Name>Gen</Name><Active>True</Active>" +
            "<Source><![CDATA[print('<a>')\nprint(1)]]></Source></EmbeddedScript></Scripts>" +
            "</Definition>";

        /// <summary>
        /// The "N" format gives 32 hex digits with no separators, so each fixture gets its own
        /// folder and parallel tests do not share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ontology-tests-" + Guid.NewGuid().ToString("N"));

        public TestDefinitions()
        {
            Directory.CreateDirectory(folder);
            // True gives the read-only definitions; only Document is editable.
            Native = new Definition(true);
            Template = new Definition(true);
            Document = new Definition(false);
            var results = new List<ILoadResult>();
            // Each Load returns its resolvers without running them; running them here would fail
            // for references into Native, which is not loaded yet.
            results.Add(Template.Load(Write("template.definition", TemplateXml)));
            results.Add(Document.Load(Write("document.definition", DocumentXml)));
            results.Add(Native.Load(Write("native.definition", NativeXml)));
            // Resolvers are run in collection order: the template's first, then the document's,
            // then the native's.
            Resolve(results.SelectMany(r => r.Resolvers));
        }

        /// <summary>
        /// The setters are private so the three definitions stay the ones the constructor loaded
        /// and resolved.
        /// </summary>
        public Definition Native { get; private set; }
        public Definition Template { get; private set; }
        public Definition Document { get; private set; }

        /// <summary>
        /// Overwrites any file with the same name and returns its full path, ready to pass to Load.
        /// </summary>
        public string Write(string name, string xml)
        {
            string path = PathOf(name);
            File.WriteAllText(path, xml);
            return path;
        }

        public string PathOf(string name)
        {
            // Only combines the path; the file does not have to exist.
            return Path.Combine(folder, name);
        }

        /// <summary>
        /// Runs the resolvers over the native definition, the template and the document.
        /// </summary>
        public void Resolve(IEnumerable<object> resolvers)
        {
            // The three definitions are passed in the same order they were loaded, and global
            // resolvers search all of them.
            Resolve(resolvers, Template, Document, Native);
        }

        /// <summary>
        /// Runs the resolvers in the order given, locals alone and globals over the definitions.
        /// </summary>
        public static void Resolve(IEnumerable<object> resolvers, params Definition[] all)
        {
            // Resolvers run strictly in the order given; this method does not sort them by
            // priority.
            foreach (var resolver in resolvers)
            {
                // Anything that is not a local resolver is treated as a global one.
                if (resolver is ILocalResolver)
                    (resolver as ILocalResolver).Resolve();
                else
                    (resolver as IGlobalResolver).Resolve(all);
            }
        }

        public void Dispose()
        {
            // Definitions are disposed before the folder is deleted, so any file they still hold
            // is released first.
            Document.Dispose();
            Template.Dispose();
            Native.Dispose();
            // The recursive delete also removes files the tests added, such as saved copies.
            Directory.Delete(folder, true);
        }
    }
}
