/*
 * Tests the editor jobs one at a time through the proxies, view models and controllers the editors
 * use, each over a freshly opened Document. The constructor rewrites the native, site and settings
 * files of an OntologyFiles set and keeps its template, so Page still links News to the native
 * root. It then opens the Document that each test edits. ClassInfos, ClassSettings and Call set up
 * proxies the way the editors do, reaching internal members by reflection. Each test then checks
 * that the ontology model, not only the proxy, holds the change, and that read-only native data
 * stays read-only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BindingFlags = System.Reflection.BindingFlags;
using System.Windows;
using Norrovio.OntologyDesigner.Common;
using Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller;
using Norrovio.OntologyDesigner.Common.Controls.SubEditors;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.OntologyDesigner.Common.PythonAPI.Proxy;
using Norrovio.OntologyDesigner.Common.Utils;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Tests.Common;
using Xunit;
using ScriptProxies = Norrovio.OntologyDesigner.Common.PythonAPI.Proxy.Ontology;

namespace Norrovio.OntologyDesigner.Tests.Jobs
{
    /// <summary>
    /// One test per editor job, through the proxies and helpers the editor view models build over
    /// a real Document (the files of OntologyFiles, with a native definition holding more property
    /// classes and an enumeration, and a project definition using them).
    /// </summary>
    public class EditorJobTests : IDisposable
    {
        /// <summary>
        /// Guids of the extra native items, referred to from the site XML and from the tests.
        /// </summary>
        private const string CheckBoxGuid = "0d000000-0000-0000-0000-000000000001";
        private const string ParentRelationGuid = "0d000000-0000-0000-0000-000000000002";
        private const string SizeGuid = "0d000000-0000-0000-0000-000000000003";

        /// <summary>
        /// Field initializers run before the constructor body, so the base files already exist when
        /// the constructor overwrites some of them.
        /// </summary>
        private readonly OntologyFiles files = new OntologyFiles();
        private readonly Document document;

        public EditorJobTests()
        {
            // The native definition gains a CheckBox and a ParentRelation property class and a
            // Size enumeration with one value Small, next to the same root class.
            files.Write("native.definition", OntologyFiles.Definition("Native", DefinitionTypes.Native, "9d5d1f3e-0c57-4c36-9b3b-6a3f1d4a2b01",
                "<PropertyClasses>" + PropertyClass(OntologyFiles.ShortStringGuid, PropertyBaseClassTypes.ShortTextProperty, "ShortString") + PropertyClass(CheckBoxGuid, PropertyBaseClassTypes.CheckBoxProperty, "CheckBox") +
                PropertyClass(ParentRelationGuid, PropertyBaseClassTypes.ParentRelation, "ParentRelation") + "</PropertyClasses>" +
                "<ContentClasses><ContentClass Guid=\"" + OntologyFiles.RootGuid + "\" ClassName=\"HierarchicalContent\" Namespace=\"Site\"><ClassType>1</ClassType></ContentClass></ContentClasses>" +
                "<Enumerations><Enumeration Guid=\"" + SizeGuid + "\"><CodeName>Size</CodeName><Values><Value Guid=\"0d000000-0000-0000-0000-000000000004\"><CodeName>Small</CodeName><Value>1</Value></Value></Values></Enumeration></Enumerations>"));
            // News inherits the template's Page class and has a ParentRelation property Section;
            // Article inherits News. The relation starts with no class ends, and the change over
            // the native Size enumeration adds a name for LCID 1031.
            files.Write("site.definition", OntologyFiles.Definition("Site", DefinitionTypes.Local, "4c3b2a19-8f7e-4d6c-b5a4-3e2d1c0b9a04",
                "<ContentClasses>" +
                "<ContentClass Guid=\"0e000000-0000-0000-0000-000000000001\" ClassName=\"News\" Namespace=\"Site\"><ClassType>1</ClassType><InheritGuid>5a0e6b1c-3d2f-4e8a-9b7c-0d1e2f3a4b03</InheritGuid>" +
                "<Properties><Property Guid=\"0e000000-0000-0000-0000-000000000002\"><CodeName>Title</CodeName><PropertyClassGuid>" + OntologyFiles.ShortStringGuid + "</PropertyClassGuid></Property>" +
                "<Property Guid=\"0e000000-0000-0000-0000-000000000003\"><CodeName>Section</CodeName><PropertyClassGuid>" + ParentRelationGuid + "</PropertyClassGuid></Property></Properties>" +
                "<Settings><String Value=\"Breaking\"><Key>Caption</Key></String></Settings></ContentClass>" +
                "<ContentClass Guid=\"0e000000-0000-0000-0000-000000000004\" ClassName=\"Article\" Namespace=\"Site\"><ClassType>1</ClassType><InheritGuid>0e000000-0000-0000-0000-000000000001</InheritGuid></ContentClass>" +
                "</ContentClasses>" +
                "<Relations><Relation Guid=\"0e000000-0000-0000-0000-000000000005\"><ClassName>Links</ClassName></Relation></Relations>" +
                "<EnumerationChanges><EnumerationChange Guid=\"0e000000-0000-0000-0000-000000000006\"><ChangeGuid>" + SizeGuid + "</ChangeGuid>" +
                "<Globalization><Lang><LCID>1031</LCID><Name>Groesse</Name></Lang></Globalization></EnumerationChange></EnumerationChanges>"));
            // Adds a globalized Label setting to the ContentClass description and a separate OData
            // description holding one boolean defaulting to true.
            files.Write("settings.xml",
                "<SettingDescriptions><Description For=\"ContentClass\"><Condition Property=\"ContentClassType.Value\" Value=\"ContentClass\">" +
                "<StringSettingInfo Key=\"Caption\" Title=\"Caption\" Description=\"\" Link=\"\" DefaultValue=\"\"/>" +
                "<StringSettingInfo Key=\"Layout\" Title=\"Layout\" Description=\"\" Link=\"\" DefaultValue=\"wide\"/>" +
                "<GlobalizedShortStringSettingInfo Key=\"Label\" Title=\"Label\" Description=\"\" Link=\"\"/>" +
                "</Condition></Description>" +
                "<SimpleDescription For=\"OData\"><BooleanSettingInfo Key=\"ODataEnabled\" Title=\"OData\" Description=\"\" Link=\"\" DefaultValue=\"true\"/></SimpleDescription>" +
                "</SettingDescriptions>");
            // Opened once per test, since xUnit builds a new instance for each.
            document = new Document(files["site.definition"], new[] { files["template.definition"] }, files["native.definition"], files["settings.xml"], new TestHost());
        }

        public void Dispose()
        {
            // The document goes before the files so its folder can then be deleted.
            document.Dispose();
            files.Dispose();
        }

        private static string PropertyClass(string guid, PropertyBaseClassTypes baseClass, string name)
        {
            // The XML class name is the given name with "PropertyClass" appended, and the base
            // class type is stored as its number.
            return "<PropertyClass Guid=\"" + guid + "\"><BaseClass>" + (int)baseClass + "</BaseClass><ClassName>" + name + "PropertyClass</ClassName><Name>" + name + "</Name></PropertyClass>";
        }

        private ContentClass Class(string name)
        {
            return document.Definition.ContentClasses.Single(c => c.ClassName.Value == name);
        }

        /// <summary>
        /// The lookup lists the editors hand to settings proxies, each led by the empty entry.
        /// </summary>
        private IEnumerable<ContentClassInfo> ClassInfos()
        {
            // The Concat is lazy, so every enumeration makes new ContentClassInfo objects; tests
            // match entries by ContentClass, not by identity.
            return new[] { new ContentClassInfo(null) }.Concat(document.Definition.ContentClasses.Select(c => new ContentClassInfo(c)));
        }

        /// <summary>
        /// The settings proxy ContentClassEditorViewModel builds. The class is internal and Mono
        /// cannot honour InternalsVisibleTo for this assembly (it would load PresentationFramework),
        /// so it is created through reflection.
        /// </summary>
        private SettingsProxy ClassSettings(ContentClass contentClass)
        {
            // The type name is built from SettingsProxy's namespace, so the internal class must
            // live in that namespace.
            var type = typeof(SettingsProxy).Assembly.GetType(typeof(SettingsProxy).Namespace + ".ContentClassSettingsProxy");
            // Arguments are matched to the constructor by position, so their order has to follow
            // its parameter list.
            var settings = (SettingsProxy)Activator.CreateInstance(type, ClassInfos(), new[] { new RelationInfo(null) }, new[] { new PropertyInfo(null) },
                document.Definition.ContentClassChanges, new[] { new EnumerationInfo(null) }, contentClass, document.SettingsRepository);
            settings.Settings = contentClass.Settings;
            // The offered settings depend on the class's ClassType, matching the Condition in
            // settings.xml.
            settings.AvailableSettings = document.SettingsRepository.ContentClassSettingsProvider.GetInfos(contentClass.ClassType.Value);
            return settings;
        }

        /// <summary>
        /// Calls an internal member of an editor proxy, as its view model does.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            // Only non-public instance methods are searched; the name must be unique among them
            // for GetMethod to pick one.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void PropertiesAreAddedMovedAndRemovedInTheClassAndInheritedOnesFollow()
        {
            var news = Class("News");
            // Article's properties go in as the inherited list shown after News's own.
            var proxy = new PropertiesProxy(news.Properties, null, Class("Article").Properties);
            var added = new PropertyProxy(new Property(false) { CodeName = { Value = "Body" } });

            // Add appends: Title, Section, Body; IndexOf then gives 2, and moving 2 to 0 gives
            // Body, Title, Section.
            Call(proxy, "Add", added);
            Call(proxy, "Move", Call(proxy, "IndexOf", added), 0);
            // The move is checked in the class's own property list, not only in the proxy.
            Assert.Equal(new[] { "Body", "Title", "Section" }, news.Properties.Select(p => p.CodeName.Value));
            Assert.Equal(new[] { "Body", "Title", "Section" }, proxy.Take(3).Select(p => p.ProxiedObject.CodeName.Value));
            // Section is last after the move, so it cannot move down.
            Assert.False((bool)Call(proxy, "CanMoveDown", proxy.ElementAt(2)));

            // Remove reports true and takes the property out of the class as well.
            Assert.True((bool)Call(proxy, "Remove", added));
            Assert.Equal(new[] { "Title", "Section" }, news.Properties.Select(p => p.CodeName.Value));
        }

        [Fact]
        public void EnumerationValuesAreAddedToTheirEnumerationAndFindItAgain()
        {
            var color = new Enumeration(false) { CodeName = { Value = "Color" } };
            // The enumeration is added to the document before its values are edited.
            document.Definition.Enumerations.Add(color);
            var values = new EnumerationValuesProxy(color.EnumerationValues);

            // The value proxy is created empty; adding it to the collection proxy creates the
            // model value.
            var red = new EnumerationValueProxy { CodeName = "Red" };
            values.Add(red);

            Assert.Equal("Red", color.EnumerationValues.Single().CodeName.Value);
            // The new value can find its parent enumeration, which shows it was placed under this
            // enumeration.
            Assert.Same(color, red.ProxiedObject.GetParentEnumeration());
        }

        [Fact]
        public void RelationEndsTakeEachClassOnceAndLetItGo()
        {
            var links = document.Definition.Relations.Single();
            // The editor offers classes from ClassInfos, so News is picked by its ContentClass.
            var editor = new ClassReferenceCollectionEditorViewModel(new ClassReferenceCollectionProxy(links.ClassGuidChildren, ClassInfos()));

            editor.SelectedClass = editor.AvailableClasses.Single(c => c.ContentClass == Class("News"));
            editor.AddClass.Execute(null);
            // The second add of the same class leaves a single reference.
            editor.AddClass.Execute(null);
            Assert.Same(Class("News"), links.ClassGuidChildren.Single().ReferencedClass.Value);

            editor.SelectedReference = editor.ContentClasses.Single();
            // Removing the selected reference empties the relation's children again.
            editor.RemoveClass.Execute(null);
            Assert.Empty(links.ClassGuidChildren);
        }

        [Fact]
        public void TranslationsAndGlobalizedSettingValuesAreWrittenIntoTheOntology()
        {
            var news = Class("News");
            var globalization = new GlobalizationProxy(news.Globalization);
            // One LangProxy becomes one Lang with the same LCID, name and description.
            globalization.Add(new LangProxy { LCID = 1031, Name = "Nachrichten", Description = "Meldungen" });
            var lang = news.Globalization.Single();
            Assert.Equal(new object[] { 1031, "Nachrichten", "Meldungen" }, new object[] { lang.Lcid.Value, lang.Name.Value, lang.Description.Value });

            var label = (GlobalizedShortStringSettingProxy)ClassSettings(news).Single(s => s.Key == "Label");
            // Marking the setting edited makes it writable before its strings change.
            label.IsEdited = true;
            var strings = new GlobalizedShortStringEditorViewModel(label.Values);
            // The command adds a string and selects it, so the next two assignments go to that new
            // string.
            strings.AddStringCommand.Execute(null);
            strings.SelectedString.LCID = 1031;
            strings.SelectedString.Name = "Meldung";

            // The setting is stored on News itself, holding the one edited string.
            var stored = (GlobalizedShortStringSetting)news.Settings.Single(s => s.Key.Value == "Label");
            Assert.Equal("Meldung", stored.Strings.Single().Name.Value);
            Assert.Equal(1031, stored.Strings.Single().LCID.Value);
        }

        [Fact]
        public void SettingsShowInheritedAndDeclaredDefaultsAndAnEditCreatesTheSetting()
        {
            var article = Class("Article");
            // Article stores no settings of its own, so every value shown here is inherited or a
            // default.
            var settings = ClassSettings(article);
            var caption = (StringSettingProxy)settings.Single(s => s.Key == "Caption");
            var layout = (StringSettingProxy)settings.Single(s => s.Key == "Layout");
            // Caption comes from News's stored setting and Layout from the description's default.
            Assert.Equal(new[] { "Breaking", "wide" }, new[] { caption.Value, layout.Value });
            Assert.False(caption.IsEdited);
            Assert.False(layout.IsReadOnly);
            // Every setting of the native class is read-only.
            Assert.All(ClassSettings(document.NativeDefinition.ContentClasses.Single()), s => Assert.True(s.IsReadOnly));

            // The edit flag must be set first; it is what creates a stored setting for Article.
            layout.IsEdited = true;
            layout.Value = "narrow";
            // The value written through the proxy lands as a StringSetting in Article's own
            // settings.
            Assert.Equal("narrow", ((StringSetting)article.Settings.Single(s => s.Key.Value == "Layout")).Value.Value);

            // Clearing the flag removes the stored setting, and the proxy falls back to the
            // default.
            layout.IsEdited = false;
            Assert.Empty(article.Settings);
            Assert.Equal("wide", layout.Value);
        }

        [Fact]
        public void DataValuesFollowThePropertyClassAndThePropertyName()
        {
            var title = Class("News").Properties.Single(p => p.CodeName.Value == "Title");
            // The site XML has no data values for Title; building the proxy with the ShortString
            // property class creates one.
            var proxy = new DataValuesProxy(document.NativeDefinition.PropertyClasses, title.DataValues, "Title", title.PropertyClassGuid.Value);
            var value = (ShortStringDataValue)title.DataValues.Single();
            // The value gets key "Value" and a name from the property name: "Title" becomes
            // "title".
            Assert.Equal(new[] { "Value", "title" }, new[] { value.Key.Value, value.Name.Value });

            // A rename is passed on to the value name: "MainTitle" becomes "main_title".
            proxy.PropertyName = "MainTitle";
            Assert.Equal("main_title", value.Name.Value);

            // Changing the property class replaces the stored value with one of the new class's
            // kind, in both the model and the proxy.
            proxy.PropertyClass = document.NativeDefinition.PropertyClasses.Single(pc => pc.Name.Value == "CheckBox");
            Assert.IsType<BooleanDataValue>(title.DataValues.Single());
            Assert.IsType<BooleanDataValueProxy>(proxy.Single());
        }

        [Fact]
        public void ScriptsReadANativeEnumerationWithTheProjectsChangeOverIt()
        {
            var context = new ProxyContext(document.NativeDefinition, document.Definition, document.Templates, document.SettingsRepository);
            // The Size enumeration lives in the native definition, while its globalization change
            // lives in the project.
            var size = ScriptProxies.DefinitionProxy.Create(document.NativeDefinition, context).Enumerations.Single();

            // The script proxy shows the name the project's change adds, not the native
            // definition's.
            Assert.Equal("Groesse", ((ScriptProxies.GlobalizationProxy)size.Globalization).GetItem(0).Name);
            // The values still come from the native enumeration.
            Assert.Equal("Small", size.Values.Single().CodeName);
        }

        [Fact]
        public void TheDiagramPlacesClassesConnectsThemThroughSettingsAndKeepsPositions()
        {
            var diagram = new Diagram(false);
            document.Definition.Diagrams.Add(diagram);
            // Templates are included so the template's Page class can be placed.
            var definitions = new[] { document.Definition, document.NativeDefinition }.Concat(document.Templates);
            var controller = new DiagramEditorController(diagram, definitions);
            IDiagramEditorController control = controller;
            var page = document.Templates.Single().ContentClasses.Single();

            // News is placed at a given point and Page without one.
            controller.AddToDiagram(Class("News"), new Point(10, 20));
            controller.AddToDiagram(page);
            var news = control.Nodes.Single(n => n.Name == "News");
            var pageNode = control.Nodes.Single(n => n.Name == "Page");
            // The ParentRelation property gives News a slot that can connect to a class node.
            var section = news.Slots.OfType<IPropertySlotData>().Single(s => s.BaseClass == PropertyBaseClassTypes.ParentRelation);
            var pageSlot = pageNode.Slots.First();

            Assert.True(control.CanCreateConnection(news.UID, section.UID, pageNode.UID, pageSlot.UID));
            // Creating the connection writes a setting on the Section property rather than a
            // separate diagram object.
            control.RequestCreateConnection(news.UID, section.UID, pageNode.UID, pageSlot.UID);
            // Moving and anchoring act on the diagram item for Page.
            control.RequestMoveNode(pageNode.UID, new Point(40, 30));
            control.RequestAnchorNode(pageNode.UID);

            // The connection is stored as a single class-reference setting on Section, pointing at
            // Page.
            var setting = (ContentClassReferencesSetting)Class("News").Properties.Single(p => p.CodeName.Value == "Section").Settings.Single();
            Assert.Same(page, setting.Classes.Single().ReferencedClass.Value);
            Assert.Equal(new Point(40, 30), diagram.Items.Single(i => i.ObjectGuid.Value == page.Guid.Value).Position.Value);

            // A second controller over the same diagram rebuilds nodes from its items and the
            // connection from the setting.
            IDiagramEditorController reopened = new DiagramEditorController(diagram, definitions);
            Assert.Equal(2, reopened.Nodes.Count());
            // News keeps the point it was placed at, with no move in between.
            Assert.Equal(new Point(10, 20), reopened.Nodes.Single(n => n.Name == "News").Position);
            Assert.Single(reopened.Connections);
        }

        [Fact]
        public void ODataOptionsOfferTheSettingsOfTheODataDescription()
        {
            // The same lookup lists as for class settings, here handed to the public OData proxy,
            // with the shipped OData options as the settings.
            var settings = new ODataSettingsProxy(ClassInfos(), new[] { new RelationInfo(null) }, new[] { new PropertyInfo(null) }, new[] { new EnumerationInfo(null) }, document.SettingsRepository)
            {
                Settings = document.Definition.Options.OData.Settings,
                AvailableSettings = document.SettingsRepository.ODataSettingsProvider.GetInfos()
            };
            // The OData description holds only one setting.
            var enabled = (BooleanSettingProxy)settings.Single();
            // No value is stored yet, so the proxy shows the default of true.
            Assert.True(enabled.Value);

            enabled.IsEdited = true;
            enabled.Value = false;
            // After the edit a BooleanSetting holding false is stored in the OData options.
            Assert.False(((BooleanSetting)document.Definition.Options.OData.Settings.Single(s => s.Key.Value == "ODataEnabled")).Value.Value);
        }

        [Fact]
        public void SaveAsKeepsTheFileNameAndRenameRedirectsSave()
        {
            // Counts Saved events across the three calls below.
            int saved = 0;
            document.Saved += (sender, e) => saved++;
            document.Definition.Name.Value = "Renamed";

            // Saving to another path writes a copy but keeps site.definition as the document's
            // file.
            document.Save(files["copy.definition"]);
            document.Rename(files["moved.definition"]);
            // After Rename, a Save with no path writes to moved.definition.
            document.Save();

            // Two Saved events are expected for the three calls.
            Assert.Equal(2, saved);
            // The original file never gets the new name, since neither save went there.
            Assert.DoesNotContain("Renamed", File.ReadAllText(files["site.definition"]));
            Assert.Contains("Renamed", File.ReadAllText(files["copy.definition"]));
            Assert.Contains("Renamed", File.ReadAllText(files["moved.definition"]));
        }
    }
}
