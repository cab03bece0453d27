/*
 * Turns a CamelCase name into lower snake_case, with an optional prefix and postfix joined by
 * underscores.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public static class NameHelper
	{
		public static string CamelCaseToSnakeCase(string text, string postfix = "", string prefix = "")
		{
			// The first group takes the first character and everything up to the next capital.
			// Each later capital starts a new capture of the second group.
			Match match = Regex.Match(text ?? "", "^(.[^A-Z]*)([A-Z][^A-Z]*)*$");
			// Skip(1) drops group 0, the whole match, so "ContentClass" yields the captures
			// "Content" and "Class", which give "content_class".
			string name = string.Join("_", match.Groups.Cast<Group>().SelectMany(g => g.Captures.Cast<Capture>()).Skip(1).Select(c => c.Value.ToLower()));
			// An empty or null prefix or postfix adds nothing, and prefix "x" with postfix "y"
			// gives "x_content_class_y".
			return StringHelper.FillWith("{0}{1}{2}", !string.IsNullOrEmpty(prefix)? prefix + "_": "", name, !string.IsNullOrEmpty(postfix) ? "_" + postfix : "");
		}
	}
}
