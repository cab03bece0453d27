/*
 * Keeps the available scripts as ScriptInfo records in one static list. The static constructor
 * fills the list with a single Python code-generation script read from an embedded resource.
 * LoadFromFile rebuilds the same entry from a file on disk, and Scripts returns whichever list is
 * current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Scripts
{
	public class ScriptInfo
	{
		internal ScriptInfo(string name, string id, ScriptLanguages language, string source)
		{
			this.Name = name;
			this.Id = id;
			this.Source = source;
			this.Language = language;
		}

		public override string ToString()
		{
			return this.Name;
		}

		public string Name { get; private set; }

		public string Id { get; private set; }

		public string Source { get; private set; }

		public ScriptLanguages Language { get; private set; }
	}

	public static class ScriptRepository
	{
		static ScriptRepository()
		{
			scripts = new List<ScriptInfo>();
			string codeGenScript = String.Empty;
			codeGenScript += readResource("Norrovio.OntologyDesigner.Specialized.Resources.Scripts.CodeGen.py") + Environment.NewLine + Environment.NewLine;
			// Tabs become four spaces, so a line holding a tab and then x becomes four spaces and
			// then x.
			codeGenScript = codeGenScript.Replace("\t", "    ");
			scripts.Add(new ScriptInfo("Code generation", "norrovio.CodeGeneration", ScriptLanguages.Python, codeGenScript));
		}

		private static string readResource(string name)
		{
			var assembly = Assembly.GetExecutingAssembly();

			// If the resource name is not found, GetManifestResourceStream returns null and the
			// StreamReader constructor throws. Because this runs inside the static constructor,
			// the failure surfaces as a type initializer exception.
			using (Stream stream = assembly.GetManifestResourceStream(name))
			using (StreamReader reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		public static void LoadFromFile(string filePath)
		{
			// The list is replaced before the file is read, so if ReadAllText throws, Scripts
			// yields nothing afterwards. Unlike the static constructor, this path appends no
			// trailing blank lines.
			scripts = new List<ScriptInfo>();
			string codeGenScript = File.ReadAllText(filePath);
			codeGenScript = codeGenScript.Replace("\t", "    ");
			scripts.Add(new ScriptInfo("Code generation", "norrovio.CodeGeneration", ScriptLanguages.Python, codeGenScript));
		}

		public static IEnumerable<ScriptInfo> Scripts 
		{
			get { return scripts; }
		}

		static private List<ScriptInfo> scripts;
	}
}
