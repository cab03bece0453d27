/*
 * Builds the on-disk fixture for the Common tests: a native definition, one template, a project
 * document and a settings description file in a unique temp folder, deleted on Dispose. The string
 * helpers put together definition and class XML so tests can overwrite single files with their own
 * variants before opening a Document, as EditorJobTests does. TestHost is passed both as the
 * project that owns a Document and as the IIde scripts write to; it keeps every output line and
 * answers everything else with empty values, false, itself or NotSupportedException.
 */
using System;
using System.IO;
using Norrovio.OntologyDesigner.Common.EditorDependencies;
using Norrovio.OntologyDesigner.Common.PythonAPI;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Tests.Common
{
    /// <summary>
    /// Writes a small native definition, a template, a project document and a settings definition
    /// into a temporary folder: News (document) inherits Page (template), which inherits the
    /// native root class; Article inherits News.
    /// </summary>
    internal sealed class OntologyFiles : IDisposable
    {
        /// <summary>
        /// RootGuid is the native root class; both the template's Page and test-specific documents
        /// inherit from it.
        /// </summary>
        public const string RootGuid = "b33221a7-1628-4016-b77b-eadf85d02bc3";
        /// <summary>
        /// Every project property in these fixtures refers to this property class.
        /// </summary>
        public const string ShortStringGuid = "7c1f4c0e-9a39-4a57-8d0e-0f6d2b1f6a11";

        /// <summary>
        /// A fresh folder per instance so tests running side by side do not overwrite each other's
        /// files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "odtest-" + Guid.NewGuid().ToString("N"));

        public OntologyFiles()
        {
            Directory.CreateDirectory(Folder);
            // The root class is written without a base Guid, so it gets no InheritGuid element.
            Write("native.definition", Definition("Native", DefinitionTypes.Native, "9d5d1f3e-0c57-4c36-9b3b-6a3f1d4a2b01",
                "<PropertyClasses><PropertyClass Guid=\"" + ShortStringGuid + "\"><BaseClass>-4</BaseClass><ClassName>ShortStringPropertyClass</ClassName><Name>ShortString</Name></PropertyClass></PropertyClasses>" +
                "<ContentClasses>" + Class(RootGuid, "HierarchicalContent", null, "") + "</ContentClasses>"));
            Write("template.definition", Definition("Template", DefinitionTypes.External, "2f0b8d7a-5e1c-4f8e-a3f4-1b2c3d4e5f02",
                "<ContentClasses>" + Class("5a0e6b1c-3d2f-4e8a-9b7c-0d1e2f3a4b03", "Page", RootGuid, "") + "</ContentClasses>"));
            // Article comes before News in the file although it inherits News, so nothing may
            // depend on file order. News carries a Caption setting of "Breaking" that Article
            // inherits.
            Write("site.definition", Definition("Site", DefinitionTypes.Local, "4c3b2a19-8f7e-4d6c-b5a4-3e2d1c0b9a04",
                "<ContentClasses>" +
                Class("6b5a4938-2716-4e5d-8c4b-3a2918070605", "Article", "8d7c6b5a-4938-4271-a6e5-d4c3b2a19006", "") +
                Class("8d7c6b5a-4938-4271-a6e5-d4c3b2a19006", "News", "5a0e6b1c-3d2f-4e8a-9b7c-0d1e2f3a4b03",
                    "<Properties><Property Guid=\"1e2d3c4b-5a69-4788-97a6-b5c4d3e2f107\"><CodeName>Title</CodeName><PropertyClassGuid>" + ShortStringGuid + "</PropertyClassGuid></Property></Properties>" +
                    "<Settings><String Value=\"Breaking\"><Key>Caption</Key></String></Settings>") +
                "</ContentClasses>"));
            // Both settings apply only when the content class type is ContentClass; Caption
            // defaults to an empty string and Layout to "wide", the value tests see when no class
            // stores Layout.
            Write("settings.xml",
                "<SettingDescriptions><Description For=\"ContentClass\"><Condition Property=\"ContentClassType.Value\" Value=\"ContentClass\">" +
                "<StringSettingInfo Key=\"Caption\" Title=\"Caption\" Description=\"\" Link=\"\" DefaultValue=\"\"/>" +
                "<StringSettingInfo Key=\"Layout\" Title=\"Layout\" Description=\"\" Link=\"\" DefaultValue=\"wide\"/>" +
                "</Condition></Description></SettingDescriptions>");
        }

        /// <summary>
        /// Maps a file name to its full path without checking it exists, which lets tests name
        /// files such as missing.definition.
        /// </summary>
        public string this[string name]
        {
            get { return Path.Combine(Folder, name); }
        }

        public void Write(string name, string text)
        {
            File.WriteAllText(this[name], text);
        }

        /// <summary>
        /// The enum is cast to its number because the XML stores Type as a number. Name, guid and
        /// body are inserted unescaped, so they must already be valid XML.
        /// </summary>
        public static string Definition(string name, DefinitionTypes type, string guid, string body)
        {
            return "<Definition Name=\"" + name + "\" Type=\"" + (int)type + "\" Guid=\"" + guid + "\">" + body + "</Definition>";
        }

        private static string Class(string guid, string name, string baseGuid, string body)
        {
            // Every class gets Namespace "Site" and ClassType 1; InheritGuid is left out only when
            // baseGuid is null, and body goes last inside the element.
            return "<ContentClass Guid=\"" + guid + "\" ClassName=\"" + name + "\" Namespace=\"Site\"><ClassType>1</ClassType>" +
                (baseGuid == null ? "" : "<InheritGuid>" + baseGuid + "</InheritGuid>") + body + "</ContentClass>";
        }

        public void Dispose()
        {
            // Recursive, so files tests add later are removed as well.
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Host stand-in: the project holding the document and the IDE that scripts report to.
    /// </summary>
    internal sealed class TestHost : IProject, IIde
    {
        /// <summary>
        /// Collects every line scripts send to IIde.Output, one AppendLine per message.
        /// </summary>
        public readonly System.Text.StringBuilder Output = new System.Text.StringBuilder();

        void IIde.Output(string message) { Output.AppendLine(message); }
        void IIde.ShowMessageBox(string message) { }
        /// <summary>
        /// Questions are always answered no, so nothing run against this host takes the path a
        /// confirmation would open.
        /// </summary>
        bool IIde.Ask(string message) { return false; }
        void IIde.ShowProgressWindow() { }
        void IIde.SetProgress(string task, int progress) { }
        void IIde.HideProgressWindow() { }
        public ISolution Solution { get { return null; } }
        /// <summary>
        /// Each generation project lookup returns this same host, so anything written through it
        /// lands on one object.
        /// </summary>
        public IProject CoreServerProject { get { return this; } }
        public IProject ControllerGenerationProject { get { return this; } }
        public IProject CoreModelGenerationProject { get { return this; } }
        public IProject APIModelGenerationProject { get { return this; } }
        public IProject TypeScriptGenerationProject { get { return this; } }

        public bool IsWebsite { get { return false; } }
        /// <summary>
        /// Points into the temp folder; no project file is created there.
        /// </summary>
        public string FullName { get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Site.csproj"); } }
        public string Name { get { return "Site"; } }
        /// <summary>
        /// The item and path methods throw, so a test that reaches any of them fails instead of
        /// silently touching files.
        /// </summary>
        public string Path(int index) { throw new NotSupportedException(); }
        public string FileName(int index) { throw new NotSupportedException(); }
        public IProjectItem GetItem(int index) { throw new NotSupportedException(); }
        public IProjectItem GetItem(string filename) { throw new NotSupportedException(); }
        public IProjectItem AddFolder(string filename) { throw new NotSupportedException(); }
        public IProjectItem AddFromDirectory(string filename) { throw new NotSupportedException(); }
        public IProjectItem AddFromFile(string filename) { throw new NotSupportedException(); }
        public IProjectItem EnsureFolder(string filename) { throw new NotSupportedException(); }
        public IProjectItem EnsureFile(string filename) { throw new NotSupportedException(); }
        /// <summary>
        /// The project always looks empty: no file exists and both counts are zero.
        /// </summary>
        public bool Exists(string filename) { return false; }
        public int Count { get { return 0; } }
        public string Kind { get { return "Project"; } }
        public int FileCount { get { return 0; } }
    }
}
