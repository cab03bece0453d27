/*
 * Tests whether a content class is a given class or descends from it, by walking its InheritGuid
 * chain.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public static class ClassHelper
	{
		public static bool InheritsFrom(this ContentClass contentClass, ContentClass parent)
		{
			// The walk starts at the class itself, so a class counts as inheriting from itself,
			// and reaching a null base returns false.
			var currentClass = contentClass;
			while (currentClass != null)
			{
				if (parent == currentClass)
				{
					return true;
				}

				currentClass = currentClass.InheritGuid.Value;
			}

			return false;
		}
	}
}
