/*
 * Exercises the ontology verifier and the repair service on small definitions written as XML text.
 * Each test instance gets its own temp folder. The constructor writes a settings description file
 * there for the shared SettingsRepository, and Load writes each definition into the same folder
 * before loading it and resolving its references. Verify runs the definition rule of an
 * OntologyVerifier built with that repository. AssertIssues matches the returned issues against
 * expected (object, level, message) triples. The repair tests load one faulty definition and run
 * RepairService.Fix with a yes or a no answer to its question; Dispose deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Base.Ontology.Interfaces;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Fixing;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Specialized.Verifier;
using Norrovio.OntologyDesigner.Tests.Base;
using Xunit;

namespace Norrovio.OntologyDesigner.Tests.Verifier
{
    public class VerifierTests : IDisposable
    {
        /// <summary>
        /// Guid of the ContentBase root class; Class with inherit set points InheritGuid at it, so
        /// the classes it builds that way have a base class.
        /// </summary>
        private const string RootGuid = "b33221a7-1628-4016-b77b-eadf85d02bc3";
        /// <summary>
        /// Guid of the CheckBox property class that Load writes into every definition; the
        /// condition of the Shown setting and Property with withClass set both refer to it.
        /// </summary>
        private const string CheckBoxGuid = "11111111-0000-0000-0000-000000000001";

        // Content classes may hold the Boolean setting "Cached", CheckBox properties the Boolean setting "Shown".
        private const string SettingDescriptions =
            "<SettingDescriptions>" +
            "<Description For=\"ContentClass\"><Condition Property=\"ContentClassType.Value\" Value=\"ContentClass\">" +
            "<BooleanSettingInfo Key=\"Cached\" Title=\"Cached\" Description=\"\" Link=\"\" DefaultValue=\"false\"/></Condition></Description>" +
            "<Description For=\"Property\"><Condition Property=\"PropertyClass.Value\" Value=\"" + CheckBoxGuid + "\">" +
            "<BooleanSettingInfo Key=\"Shown\" Title=\"Shown\" Description=\"\" Link=\"\" DefaultValue=\"true\"/></Condition></Description>" +
            "</SettingDescriptions>";

        /// <summary>
        /// The random suffix keeps the settings.xml and test.definition files of separate test
        /// instances apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "verifier-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read once from settings.xml in the constructor and used by every Verify and Fix call.
        /// </summary>
        private readonly SettingsRepository settings;

        public VerifierTests()
        {
            // The folder has to exist before Write can put settings.xml into it.
            Directory.CreateDirectory(folder);
            settings = new SettingsRepository(Write("settings.xml", SettingDescriptions));
        }

        public void Dispose()
        {
            // The recursive delete removes the written files together with the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Overwrites any file of the same name and returns its full path, which is what the
        /// loaders take.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Wraps the body in a Definition element that always declares the CheckBox property class,
        /// so bodies only add cultures, classes, enumerations and changes. The file name is fixed,
        /// so each call overwrites the previous definition file.
        /// </summary>
        private Definition Load(string body)
        {
            var definition = new Definition(false);
            ILoadResult loadResult = definition.Load(Write("test.definition",
                "<Definition Name=\"Test\" Guid=\"22222222-0000-0000-0000-000000000001\">" +
                "<PropertyClasses><PropertyClass Guid=\"" + CheckBoxGuid + "\"><BaseClass>-1</BaseClass>" +
                "<ClassName>CheckBox</ClassName><Name>CheckBox</Name><Namespace>Test</Namespace></PropertyClass></PropertyClasses>" +
                body + "</Definition>"));
            // References are resolved as the document does it after loading.
            TestDefinitions.Resolve(loadResult.Resolvers, definition);
            return definition;
        }

        /// <summary>
        /// With inherit false no InheritGuid is written, which the faulty test expects to raise the
        /// missing base class error; properties is inserted verbatim.
        /// </summary>
        private static string Class(string guid, string name, bool inherit, string properties = "")
        {
            return "<ContentClass Guid=\"" + guid + "\" ClassName=\"" + name + "\" Namespace=\"Test\">" +
                (inherit ? "<InheritGuid>" + RootGuid + "</InheritGuid>" : "") + "<Properties>" + properties + "</Properties></ContentClass>";
        }

        /// <summary>
        /// With withClass false no PropertyClassGuid is written, which leads to the missing
        /// property class error. dataValues and settings are inserted raw, and an empty string
        /// leaves their elements empty.
        /// </summary>
        private static string Property(string guid, string name, bool withClass, string dataValues, string settings)
        {
            return "<Property Guid=\"" + guid + "\"><CodeName>" + name + "</CodeName>" +
                (withClass ? "<PropertyClassGuid>" + CheckBoxGuid + "</PropertyClassGuid>" : "") +
                "<DataValues>" + dataValues + "</DataValues><Settings>" + settings + "</Settings></Property>";
        }

        /// <summary>
        /// The Boolean data value a CheckBox property carries; the repair tests expect Fix to add
        /// one with this Key and Name when it is missing.
        /// </summary>
        private const string FlagValue = "<Boolean Guid=\"44444444-1111-0000-0000-000000000001\" Key=\"Value\" Name=\"flag\"/>";

        /// <summary>
        /// The root has no InheritGuid, Namespace or Properties, and the clean test expects no
        /// issue about it.
        /// </summary>
        private static string RootClass()
        {
            return "<ContentClass Guid=\"" + RootGuid + "\" ClassName=\"ContentBase\"/>";
        }

        /// <summary>
        /// Each value gets a Guid from its 1-based position padded to twelve digits and a code name
        /// from its 0-based index. Values 1, 1 give V0 and V1, both holding 1, which the faulty
        /// test expects to be reported on each. No values give an empty Values element.
        /// </summary>
        private static string Enumeration(string guid, string name, params int[] values)
        {
            return "<Enumeration Guid=\"" + guid + "\"><CodeName>" + name + "</CodeName><Namespace>Test</Namespace><Values>" +
                string.Concat(values.Select((v, i) => "<Value Guid=\"88888888-0000-0000-0000-" + (i + 1).ToString("D12") + "\"><CodeName>V" + i + "</CodeName><Value>" + v + "</Value></Value>")) +
                "</Values></Enumeration>";
        }

        /// <summary>
        /// Runs only the definition rule, with a fresh DefinitionVerificationContext for the
        /// definition, and returns its issue list.
        /// </summary>
        private List<Issue> Verify(Definition definition)
        {
            return new OntologyVerifier(settings).DefinitionRule.Verify(definition, new DefinitionVerificationContext(definition));
        }

        /// <summary>
        /// Packs one expected issue. AssertIssues compares the object by reference, so it must be
        /// the very object taken from the loaded definition.
        /// </summary>
        private static Tuple<BaseObject, IssueLevels, string> Expect(BaseObject objectRef, IssueLevels level, string message)
        {
            return Tuple.Create(objectRef, level, message);
        }

        // Each expected issue must be matched by exactly one issue on the same object, so neither order nor
        // equal messages on other objects can hide a difference.
        private static void AssertIssues(IEnumerable<Issue> actual, params Tuple<BaseObject, IssueLevels, string>[] expected)
        {
            List<Issue> left = actual.ToList();
            foreach (var e in expected)
            {
                Issue match = left.FirstOrDefault(i => ReferenceEquals(i.ObjectRef, e.Item1) && i.Level == e.Item2 && i.Message == e.Item3);
                // On failure the message lists the issues still unmatched, with their objects'
                // friendly names, to show what was reported instead.
                Assert.True(match != null, "missing issue: " + e.Item3 + " among: " + string.Join("; ", left.Select(i => i.Message + " @ " + (i.ObjectRef == null ? "null" : i.ObjectRef.FriendlyName))));
                // Removing the match stops one actual issue from satisfying two equal
                // expectations.
                left.Remove(match);
            }
            // Any issue left over was not expected, so every extra issue fails the test.
            Assert.Empty(left.Select(i => i.Message));
        }

        /// <summary>
        /// The definition holds a culture, a class deriving from the root, a CheckBox property with
        /// its data value and an allowed Shown setting, and an enumeration with distinct values.
        /// </summary>
        [Fact]
        public void CleanDefinitionHasNoIssues()
        {
            Definition definition = Load(
                "<Cultures><Culture LCID=\"1033\" Name=\"English\"/></Cultures>" +
                "<ContentClasses>" + RootClass() +
                Class("33333333-0000-0000-0000-000000000001", "Article", true,
                    Property("44444444-0000-0000-0000-000000000001", "Flag", true, FlagValue, "<Boolean><Key>Shown</Key><Value>true</Value></Boolean>")) +
                "</ContentClasses>" +
                "<Enumerations>" + Enumeration("55555555-0000-0000-0000-000000000001", "Colors", 1, 2) + "</Enumerations>");

            Assert.Empty(Verify(definition));
        }

        /// <summary>
        /// Each fault maps to one expected issue: the LCID, the class name with a space, the
        /// Unknown setting, the property without a class, the class without a base, the repeated
        /// value 1 and the Guid both enumerations share.
        /// </summary>
        [Fact]
        public void FaultyDefinitionGivesExactlyItsIssues()
        {
            Definition definition = Load(
                "<Cultures><Culture LCID=\"12345\" Name=\"Nowhere\"/></Cultures>" +
                "<ContentClasses>" + RootClass() +
                Class("33333333-0000-0000-0000-000000000001", "Bad Name", true,
                    Property("44444444-0000-0000-0000-000000000001", "Flag", true, FlagValue, "<Boolean><Key>Unknown</Key><Value>true</Value></Boolean>") +
                    Property("44444444-0000-0000-0000-000000000002", "Orphan", false, "", "")) +
                Class("33333333-0000-0000-0000-000000000002", "NoBase", false) +
                "</ContentClasses>" +
                "<Enumerations>" + Enumeration("55555555-0000-0000-0000-000000000001", "Colors", 1, 1) +
                Enumeration("55555555-0000-0000-0000-000000000001", "Sizes") + "</Enumerations>");

            // The objects are looked up after loading because AssertIssues matches them by
            // reference.
            ContentClass badName = definition.ContentClasses.Single(c => c.ClassName.Value == "Bad Name");
            Property flag = badName.Properties.Single(p => p.CodeName.Value == "Flag");
            Property orphan = badName.Properties.Single(p => p.CodeName.Value == "Orphan");
            ContentClass noBase = definition.ContentClasses.Single(c => c.ClassName.Value == "NoBase");

            // First and Last take Colors and Sizes in the order the file lists them.
            Enumeration colors = definition.Enumerations.First();
            Enumeration sizes = definition.Enumerations.Last();
            const string notUnique = "Enumeration value should be unique among other values in enumeration!";

            // The shared Guid is reported on both enumerations, each issue naming the other one.
            // Issues about the name, the LCID and the enumeration values sit on those value
            // objects rather than on their owners.
            AssertIssues(Verify(definition),
                Expect(colors, IssueLevels.Error, "Duplicate GUID found. First object: " + sizes.FriendlyName),
                Expect(sizes, IssueLevels.Error, "Duplicate GUID found. Second object: " + colors.FriendlyName),
                Expect(badName.ClassName, IssueLevels.Error, "Content class name should match C# naming convention!"),
                Expect(flag.Settings.Single(), IssueLevels.Error, "Invalid setting for this type of property (open the property to automatically fix this problem)"),
                Expect(orphan, IssueLevels.Error, "Property does not have its property class set!"),
                Expect(noBase, IssueLevels.Error, "Content class must have base class set!"),
                Expect(definition.Cultures.Single().LCID, IssueLevels.Error, "LCID value is invalid!"),
                Expect(colors.EnumerationValues.First().Value, IssueLevels.Error, notUnique),
                Expect(colors.EnumerationValues.Last().Value, IssueLevels.Error, notUnique));
        }

        /// <summary>
        /// Left and Right name each other in InheritGuid, and Left also names Right as its
        /// replacement class; verification is expected to finish and report nothing for this loop.
        /// </summary>
        [Fact]
        public void VerificationEndsOnClassesThatInheritFromEachOther()
        {
            Definition definition = Load("<ContentClasses>" +
                "<ContentClass Guid=\"33333333-0000-0000-0000-000000000001\" ClassName=\"Left\" Namespace=\"Test\" ReplaceClassGuid=\"33333333-0000-0000-0000-000000000002\">" +
                "<InheritGuid>33333333-0000-0000-0000-000000000002</InheritGuid><Properties>" + Property("44444444-0000-0000-0000-000000000001", "Flag", true, FlagValue, "") + "</Properties></ContentClass>" +
                "<ContentClass Guid=\"33333333-0000-0000-0000-000000000002\" ClassName=\"Right\" Namespace=\"Test\"><InheritGuid>33333333-0000-0000-0000-000000000001</InheritGuid></ContentClass>" +
                "</ContentClasses>");

            // Running on a task lets the test fail after 30 seconds instead of hanging if
            // verification keeps walking the loop.
            var verification = System.Threading.Tasks.Task.Run(() => Verify(definition));

            Assert.True(verification.Wait(TimeSpan.FromSeconds(30)), "the verification did not end");
            // Result is read only after Wait has returned true, so it does not block.
            Assert.Empty(verification.Result);
        }

        /// <summary>
        /// Each repair test calls this for its own copy, because Fix changes the definition in
        /// place.
        /// </summary>
        private Definition LoadForRepair()
        {
            // The property lacks its data value and holds a setting the settings definition does not allow;
            // the class change points at a class that does not exist.
            return Load(
                "<ContentClasses>" + RootClass() +
                Class("33333333-0000-0000-0000-000000000001", "Article", true,
                    Property("44444444-0000-0000-0000-000000000001", "Flag", true, "", "<Boolean><Key>Unknown</Key><Value>true</Value></Boolean>")) +
                "</ContentClasses>" +
                "<ContentClassChanges><ContentClassChange Guid=\"66666666-0000-0000-0000-000000000001\" ChangeGuid=\"77777777-0000-0000-0000-000000000001\"/></ContentClassChanges>");
        }

        /// <summary>
        /// After a yes answer Fix deletes the dangling change, and the repaired definition is then
        /// expected to verify with no issues.
        /// </summary>
        [Fact]
        public void RepairRemovesTheDanglingChangeWhenTheAnswerIsYes()
        {
            Definition definition = LoadForRepair();
            Property flag = definition.ContentClasses.SelectMany(c => c.Properties).Single();
            var questions = new List<string>();

            // The callback records each question and answers yes; exactly one question, about the
            // dangling change, is expected.
            FixResult result = RepairService.Fix(definition, q => { questions.Add(q); return true; }, settings);

            Assert.True(result.Result);
            Assert.Single(questions);
            Assert.Empty(definition.ContentClassChanges);
            // Removing the Unknown setting and adding the missing data value with FlagValue's key
            // and name happen without a question.
            Assert.Empty(flag.Settings);
            BaseDataValue dataValue = flag.DataValues.Single();
            Assert.IsType<BooleanDataValue>(dataValue);
            Assert.Equal("Value", dataValue.Key.Value);
            Assert.Equal("flag", dataValue.Name.Value);
            // Each repair is reported as a warning on the collection it changed. The removed
            // change leaves no object behind, so its issue has a null ObjectRef.
            AssertIssues(result.Issues,
                Expect(flag.DataValues, IssueLevels.Warning, "DataValue was added: Value"),
                Expect(flag.Settings, IssueLevels.Warning, "Setting was removed: Unknown"),
                Expect(null, IssueLevels.Warning, "Removed content class change pointing to non-existing class"));
            Assert.Empty(Verify(definition));
        }

        /// <summary>
        /// With a no answer the change stays and is reported for manual resolution, while the other
        /// repairs still happen.
        /// </summary>
        [Fact]
        public void RepairKeepsTheDanglingChangeWhenTheAnswerIsNo()
        {
            Definition definition = LoadForRepair();
            Property flag = definition.ContentClasses.SelectMany(c => c.Properties).Single();

            // Every question is refused.
            FixResult result = RepairService.Fix(definition, q => false, settings);

            Assert.True(result.Result);
            ContentClassChange change = definition.ContentClassChanges.Single();
            Assert.Empty(flag.Settings);
            Assert.Single(flag.DataValues);
            // The warning sits on the change's ChangedClass reference and names it by its friendly
            // name.
            AssertIssues(result.Issues,
                Expect(flag.DataValues, IssueLevels.Warning, "DataValue was added: Value"),
                Expect(flag.Settings, IssueLevels.Warning, "Setting was removed: Unknown"),
                Expect(change.ChangedClass, IssueLevels.Warning, "Value " + change.ChangedClass.FriendlyName + " points to non-existing object! (must resolve manually)"));
        }
    }
}
