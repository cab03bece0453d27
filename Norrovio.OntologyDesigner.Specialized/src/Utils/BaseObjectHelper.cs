/*
 * Finds the object one level up in the ontology tree for each kind of base object.
 */
using System;
using Norrovio.OntologyDesigner.Base.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public static class BaseObjectHelper
	{
		public static BaseObject GetParent(this BaseObject obj)
		{
			// The type checks run in order and the first match wins. A definition is the root and
			// returns null, and any other kind throws InvalidOperationException.
			if (obj is BaseValue)
			{
				return (obj as BaseValue).Owner;
			}
			else if (obj is BaseCollectionItem)
			{
				return (obj as BaseCollectionItem).ParentCollection;
			}
			else if (obj is BaseSubItem)
			{
				return (obj as BaseSubItem).Parent;
			}
			else if (obj is BaseDefinition)
			{
				return null;
			}
			else {
				throw new InvalidOperationException("Internal error: invalid base object!");
			}
		}
	}
}
