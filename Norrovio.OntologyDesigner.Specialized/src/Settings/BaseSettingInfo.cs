/*
 * Base for setting metadata read from XML elements. Each element gives one setting's key, whether
 * it can be edited, its title, its description and its link, plus anything its subtype adds.
 * Create picks the subtype from the element name and calls that subtype's Create. Each subtype's
 * Create checks the name again, reads the shared attributes through LoadBasicData, and passes them
 * up through the protected constructor. Matches lets callers pair a stored setting with the
 * metadata that describes it.
 */
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public abstract class BaseSettingInfo
	{
		#region Fields

		private string key;
		private bool isEditable;
		private string title;
		private string description;
		private string link;

		#endregion


		#region Constructors

		/// <summary>
		/// Copies every field from the BasicData that LoadBasicData filled in, so the shared
		/// attributes are read in one place for all subtypes.
		/// </summary>
		protected BaseSettingInfo(BasicData data)
		{
			this.key = data.Key;
			this.isEditable = data.IsEditable;
			this.title = data.Title;
			this.description = data.Description;
			this.link = data.Link;
		}

		/// <summary>
		/// Carries the shared attributes from the static parse step to the constructor, because a
		/// subtype's Create must read them before it can call its own constructor.
		/// </summary>
		protected struct BasicData
		{
			public string Key { get; set; }
			public bool IsEditable { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public string Link { get; set; }
		}

		/// <summary>
		/// The Key, Title, Description and Link attributes are required, and a missing one throws.
		/// Their text is taken as it is.
		/// </summary>
		protected static BasicData LoadBasicData(System.Xml.XmlNode node)
		{
			var keyAttribute = node.Attributes["Key"];
			if (keyAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string key = keyAttribute.InnerText;


			// IsEditable is optional and defaults to true. When it is present, bool.Parse accepts
			// "true" or "false" in any letter case and throws FormatException on any other text.
			bool isEditable = true;
			var isEditableAttribute = node.Attributes["IsEditable"];
			if (isEditableAttribute != null)
			{
				isEditable = bool.Parse(isEditableAttribute.InnerText);
			}


			var titleAttribute = node.Attributes["Title"];
			if (titleAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string title = titleAttribute.InnerText;


			var descriptionAttribute = node.Attributes["Description"];
			if (descriptionAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string description = descriptionAttribute.InnerText;


			var linkAttribute = node.Attributes["Link"];
			if (linkAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string link = linkAttribute.InnerText;


			return new BasicData()
			{ 
				Key = key,
				Title = title,
				Description = description,
				IsEditable = isEditable,
				Link = link
			};
		}
		/// <summary>
		/// Maps the element name to one of eighteen setting-info types. The comparison is exact and
		/// case-sensitive. Any other name throws, including "#comment" and "#text" nodes. For
		/// example, an element named "BooleanSettingInfo" goes to BooleanSettingInfo.Create.
		/// </summary>
		public static BaseSettingInfo Create(System.Xml.XmlNode child)
		{
			switch (child.Name)
			{
				case "IntSettingInfo":
					{
						return IntSettingInfo.Create(child);
					}
				case "StringSettingInfo":
					{
						return StringSettingInfo.Create(child);
					}
				case "BooleanSettingInfo":
					{
						return BooleanSettingInfo.Create(child);
					}
				case "LongStringSettingInfo":
					{
						return LongStringSettingInfo.Create(child);
					}
				case "DimensionSettingInfo":
					{
						return DimensionSettingInfo.Create(child);
					}
				case "EnumerationSettingInfo":
					{
						return EnumerationSettingInfo.Create(child);
					}
				case "GlobalizedShortStringSettingInfo":
					{
						return GlobalizedShortStringSettingInfo.Create(child);
					}
				case "ContentClassReferenceSettingInfo":
					{
						return ContentClassReferenceSettingInfo.Create(child);
					}
				case "InnerContentClassReferenceSettingInfo":
					{
						return InnerContentClassReferenceSettingInfo.Create(child);
					}
				case "RelationReferenceSettingInfo":
					{
						return RelationReferenceSettingInfo.Create(child);
					}
				case "ContentClassReferencesSettingInfo":
					{
						return ContentClassReferencesSettingInfo.Create(child);
					}
				case "InnerContentClassReferencesSettingInfo":
					{
						return InnerContentClassReferencesSettingInfo.Create(child);
					}
				case "RelationReferencesSettingInfo":
					{
						return RelationReferencesSettingInfo.Create(child);
					}
				case "PropertyReferenceSettingInfo":
					{
						return PropertyReferenceSettingInfo.Create(child);
					}
				case "PropertyReferencesSettingInfo":
					{
						return PropertyReferencesSettingInfo.Create(child);
					}
				case "GlobalizedKeyValuesSettingInfo":
					{
						return GlobalizedKeyValuesSettingInfo.Create(child);
					}
				case "DateTimeSettingInfo":
					{
						return DateTimeSettingInfo.Create(child);
					}
				case "EnumerationReferenceSettingInfo":
					{
						return EnumerationReferenceSettingInfo.Create(child);
					}
				default:
					{
						throw new InvalidOperationException("Internal error: Invalid XML structure!");
					}
			}
		}

		#endregion


		#region Properties

		public string Key
		{
			get
			{
				return key;
			}
		}

		public bool IsEditable
		{
			get
			{
				return isEditable;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
		}

		public string Link
		{
			get
			{
				return link;
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// Tells whether a stored setting is described by this info. Each subtype shown here
		/// requires both an equal key and its own setting type.
		/// </summary>
		public abstract bool Matches(BaseSetting setting);

		#endregion
	}
}
