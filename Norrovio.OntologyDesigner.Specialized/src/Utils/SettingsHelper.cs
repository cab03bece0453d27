/*
 * Resolves settings for ontology objects by key. Lookup methods search content classes,
 * properties, property groups or OData settings. The value getters take one of these lookups as a
 * delegate and fall back from a stored setting to the default in the matching info.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;
using System.Collections.Generic;
using System.Linq;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public class SettingsHelper
	{
		#region Nested types

		/// <summary>
		/// Shared signature of the four lookup methods below, so a value getter can use any of
		/// them.
		/// </summary>
		public delegate BaseSetting GetSettingDelegate(Ontology.Settings settings, Definition definition, string key);

		#endregion


		#region Fields

		#endregion


		#region Methods

		public static BaseSetting GetContentClassSetting(Ontology.Settings settings, Definition definition, string key)
		{
			// These settings must belong to a content class, and any other owner is treated as a
			// broken structure.
			var parent = settings.Parent as ContentClass;

			if (parent == null)
			{
				throw new InvalidOperationException("Internal error: corrupted ontology structure!");
			}

			var visited = new HashSet<ContentClass>();
			// visited.Add returns false for a class already seen, so cyclic inheritance ends the
			// loop. Example: if C inherits B, the order of search is C, C's change, B, then B's
			// change.
			while (parent != null && visited.Add(parent))
			{
				BaseSetting result = parent.Settings.Where(s => s.Key.Value == key).FirstOrDefault();

				if (result != null)
				{
					return result;
				}

				// The definition's change for this class is checked only after the class's own
				// settings, so a setting on the class itself wins.
				var contentClassChange = definition.ContentClassChanges.Where(cc => cc.ChangedClass.Value == parent).FirstOrDefault();
				if (contentClassChange != null)
				{
					result = contentClassChange.Settings.Where(s => s.Key.Value == key).FirstOrDefault();

					if (result != null)
					{
						return result;
					}
				}

				// Moves to the inherited class; the loop ends when a class has no inheritance or is
				// met again, and the result is null if no class on the chain has the key.
				parent = parent.InheritGuid.Value;
			}

			return null;
		}

		public static BaseSetting GetPropertySetting(Ontology.Settings settings, Definition definition, string key)
		{
			// Settings stored on the property itself are returned before any change in the
			// definition.
			BaseSetting result = settings.Where(s => s.Key.Value == key).FirstOrDefault();
			if (result != null) 
			{
				return result;
			}

			var parentProperty = settings.Traverse(s => s.Parent as Property);

			if (parentProperty == null)
			{
				throw new InvalidOperationException("Internal error: corrupted ontology structure!");
			}

			// The owning Properties collection leads to the content class, which is needed to find
			// the change that holds this property's changes.
			var parentClass = parentProperty.Traverse(p => p.ParentCollection as Properties).Traverse(p => p.Parent as ContentClass);
			if (parentClass == null)
			{
				throw new InvalidOperationException("Internal error: corrupted ontology structure!");
			}


			// Inheritance is not followed here. If the key is found neither on the property nor in
			// its change, the result is null.
			var contentClassChange = definition.ContentClassChanges.Where(c => c.ChangedClass.Value == parentClass).FirstOrDefault();
			if (contentClassChange != null)
			{
				var propertyChange = contentClassChange.PropertyChanges.Where(p => p.ChangedProperty.Value == parentProperty).FirstOrDefault();
				
				if (propertyChange != null)
				{
					result = propertyChange.Settings.Where(s => s.Key.Value == key).FirstOrDefault();
					
					if (result != null)
					{
						return result;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The classes or the relation that the property's setting of that key names ("ContentClasses",
		/// "InnerContentClasses" or "Relation"); references that are not set are left out.
		/// </summary>
		public static IEnumerable<BaseObject> GetLinkedObjects(Property property, string key)
		{
			BaseSetting setting = GetPropertySetting(property.Settings, property.GetDefinition() as Definition, key);
			ContentClassReferenceCollection classes = setting is ContentClassReferencesSetting
				? ((ContentClassReferencesSetting)setting).Classes
				: setting is InnerContentClassReferencesSetting ? ((InnerContentClassReferencesSetting)setting).Classes : null;
			if (classes != null)
			{
				return classes.Select(reference => reference.ReferencedClass.Value).Where(linked => linked != null).ToList();
			}
			// A null setting, a setting of any other type, or a relation reference with no value
			// all yield an empty array.
			RelationReferenceSetting relation = setting as RelationReferenceSetting;
			return relation != null && relation.Value.Value != null ? new BaseObject[] { relation.Value.Value } : new BaseObject[0];
		}

		public static BaseSetting GetPropertyGroupSetting(Ontology.Settings settings, Definition definition, string key)
		{
			// Looks only in the given settings and returns the first setting with the key, or
			// null.
			return settings.Where(s => s.Key.Value == key).FirstOrDefault();
		}

		public static BaseSetting GetODataSetting(Ontology.Settings settings, Definition definition, string key)
		{
			// Same single-level lookup as for property groups.
			return settings.Where(s => s.Key.Value == key).FirstOrDefault();
		}


		public static bool GetBoolSettingValue(Ontology.Settings settings, Definition definition, string key, GetSettingDelegate getSettingFunc, IEnumerable<BaseSettingInfo> settingInfos)
		{
			// A stored setting found by the delegate always wins over the default in the info.
			var setting = getSettingFunc(settings, definition, key);

			if (setting != null) 
			{ 
				if (setting is BooleanSetting)
				{
					return (setting as BooleanSetting).Value.Value;
				}
				else
				{
					throw new InvalidOperationException("Cannot retrieve boolean value: setting is non-boolean!");
				}
			}

			// SingleOrDefault throws if two infos share the key. settingInfos must not be null
			// here, which matters because GetInfos can return null.
			var info = settingInfos.Where(si => si.Key == key).SingleOrDefault();

			if (info != null)
			{
				if (info is BooleanSettingInfo)
				{
					return (info as BooleanSettingInfo).DefaultValue;
				}
				else
				{
					throw new InvalidOperationException("Cannot retrieve boolean value: setting info is non-boolean!");
				}
			}

			// Neither a stored setting nor an info exists for the key, so there is no value to
			// return.
			throw new InvalidOperationException("Cannot access setting: no setting with given key is available!");
		}

		/// <summary>
		/// Uses the same order as GetBoolSettingValue: first a stored StringSetting's value, then
		/// the default of a StringSettingInfo with the key, then an exception. Any other type at
		/// either step throws.
		/// </summary>
		public static string GetStringSettingValue(Ontology.Settings settings, Definition definition, string key, GetSettingDelegate getSettingFunc, IEnumerable<BaseSettingInfo> settingInfos)
		{
			var setting = getSettingFunc(settings, definition, key);

			if (setting != null) 
			{ 
				if (setting is StringSetting)
				{
					return (setting as StringSetting).Value.Value;
				}
				else
				{
					throw new InvalidOperationException("Cannot retrieve boolean value: setting is non-string!");
				}
			}

			var info = settingInfos.Where(si => si.Key == key).SingleOrDefault();

			if (info != null)
			{
				if (info is StringSettingInfo)
				{
					return (info as StringSettingInfo).DefaultValue;
				}
				else
				{
					throw new InvalidOperationException("Cannot retrieve boolean value: setting info is non-string!");
				}
			}

			throw new InvalidOperationException("Cannot access setting: no setting with given key is available!");
		}

		#endregion
	}
}
