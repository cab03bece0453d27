/*
 * Loads setting descriptions from an XML file into one list. Each provider property searches that
 * list by class name and description type, then wraps the first hit in a new provider or returns
 * null. FixSettings prunes a Settings collection against the infos such a provider yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class SettingsRepository
	{
		public SettingsRepository(string settingsDefPath)
		{
			this.descriptions = new List<BaseDescription>();
			// A null path gives an empty repository, in which every provider property returns
			// null.
			if (settingsDefPath == null)
				return;
			XmlDocument settingsDefs = new XmlDocument();
			settingsDefs.Load(settingsDefPath);
			// The document's root element must be SettingDescriptions; otherwise loading stops
			// with an exception.
			XmlElement rootElem = settingsDefs["SettingDescriptions"];
			if(rootElem == null)
				throw new InvalidOperationException("Internal error: invalid XML structure!");
			foreach (XmlNode child in rootElem.ChildNodes)
			{
				// Children with other names, XML comments among them, are skipped without error.
				if (child.Name == "Description")
				{
					Description descr = Description.Create(child);
					this.descriptions.Add(descr);
				}
				else if (child.Name == "SimpleDescription")
				{
					SimpleDescription descr = SimpleDescription.Create(child);
					this.descriptions.Add(descr);
				}
			}
		}

		public ContentClassSettingsProvider ContentClassSettingsProvider
		{
			get 
			{
				// Only the first matching description is used, so a second ContentClass
				// Description in the file is ignored. Each call builds a fresh provider object.
				BaseDescription contentClassDescr = this.descriptions.Where(def => def.ClassName == "ContentClass" && def is Description).FirstOrDefault();
				if (contentClassDescr != null)
					return new ContentClassSettingsProvider(contentClassDescr as Description);
				else
					return null;
			}
		}

		public ContentClassSettingsProvider ContentClassRuntimeSettingsProvider
		{
			get
			{
				// Runtime settings come from a separate description named ContentClassRuntime but
				// use the same provider type.
				BaseDescription contentClassRuntimeDescr = this.descriptions.Where(def => def.ClassName == "ContentClassRuntime" && def is Description).FirstOrDefault();
				if (contentClassRuntimeDescr != null)
					return new ContentClassSettingsProvider(contentClassRuntimeDescr as Description);
				else
					return null;
			}
		}

		public PropertyGroupSettingsProvider PropertyGroupSettingsProvider
		{
			get
			{
				BaseDescription propertyGroupDescr = this.descriptions.Where(def => def.ClassName == "PropertyGroup" && def is Description).FirstOrDefault();
				if (propertyGroupDescr != null)
					return new PropertyGroupSettingsProvider(propertyGroupDescr as Description);
				else
					return null;
			}
		}

		public PropertyGroupSettingsProvider PropertyGroupRuntimeSettingsProvider
		{
			get
			{
				BaseDescription propertyGroupRuntimeDescr = this.descriptions.Where(def => def.ClassName == "PropertyGroupRuntime" && def is Description).FirstOrDefault();
				if (propertyGroupRuntimeDescr != null)
					return new PropertyGroupSettingsProvider(propertyGroupRuntimeDescr as Description);
				else
					return null;
			}
		}

		public PropertySettingsProvider PropertySettingsProvider
		{
			get
			{
				BaseDescription propertyDescr = this.descriptions.Where(def => def.ClassName == "Property" && def is Description).FirstOrDefault();
				if (propertyDescr != null)
					return new PropertySettingsProvider(propertyDescr as Description);
				else
					return null;
			}
		}

		public PropertySettingsProvider PropertyRuntimeSettingsProvider
		{
			get
			{
				BaseDescription propertyRuntimeDescr = this.descriptions.Where(def => def.ClassName == "PropertyRuntime" && def is Description).FirstOrDefault();
				if (propertyRuntimeDescr != null)
					return new PropertySettingsProvider(propertyRuntimeDescr as Description);
				else
					return null;
			}
		}

		public ODataSettingsProvider ODataSettingsProvider
		{
			get
			{
				// OData is the only lookup that needs a SimpleDescription rather than a
				// Description.
				BaseDescription odataDescr = this.descriptions.Where(def => def.ClassName == "OData" && def is SimpleDescription).FirstOrDefault();
				if (odataDescr != null)
					return new ODataSettingsProvider(odataDescr as SimpleDescription);
				else
					return null;
			}
		}

		/// <summary>
		/// Returns true when at least one setting was removed. For example, settings A, a
		/// StringSetting, and B, an IntSetting, checked against infos holding only a
		/// StringSettingInfo keyed A, lose B and return true.
		/// </summary>
		public bool FixSettings(Ontology.Settings settings, IEnumerable<BaseSettingInfo> availableSettings, Action<Base.Ontology.BaseObject, string> logAction = null)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");
			// ToList fixes the removal list before the loop, so removing from settings during
			// iteration does not disturb enumeration, and the final Any still sees the removed
			// items.
			IEnumerable<BaseSetting> settingsToRemove;
			// A setting stays if any info matches it. A null info list allows nothing, so every
			// setting is removed.
			if (availableSettings != null)
				settingsToRemove = settings.Except(settings.Where(s => availableSettings.Any(def => def.Matches(s)))).ToList();
			else
				settingsToRemove = settings.ToList();
			foreach (BaseSetting setting in settingsToRemove)
			{
				// Logging happens before Remove and Dispose, so the log call reads the setting's
				// parent and key first.
				if (logAction != null)
					logAction(setting.ParentCollection, StringHelper.FillWith("Setting was removed: {0}", setting.Key));
				settings.Remove(setting);
				setting.Dispose();
			}
			return settingsToRemove.Any();
		}

		private List<BaseDescription> descriptions;
	}
}
