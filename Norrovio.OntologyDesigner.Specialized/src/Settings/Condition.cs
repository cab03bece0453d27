/*
 * Pairs a property path and a value with the setting infos that apply when that property has that
 * value. Description collects these conditions, and a provider picks one by comparing Property and
 * Value as strings.
 */
using Norrovio.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class Condition
	{
		#region Fields

		private List<BaseSettingInfo> infos;
		private string property;
		private string value;

		#endregion


		#region Constructors

		/// <summary>
		/// Both strings must be non-blank, so an XML attribute that is present but empty throws
		/// ArgumentException here.
		/// </summary>
		private Condition(string property, string value)
		{
			if (string.IsNullOrWhiteSpace(property))
			{
				throw new ArgumentException("property");
			}

			if (string.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentException("value");
			}

			infos = new List<BaseSettingInfo>();

			this.property = property;
			this.value = value;
		}

		public static Condition Create(XmlNode node)
		{
			ObjectHelper.CheckNotNull(node, "node");

			if (node.Name != "Condition")
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			
			var propertyAttribute = node.Attributes["Property"];
			if (propertyAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string property = propertyAttribute.InnerText;


			var valueAttribute = node.Attributes["Value"];
			if (valueAttribute == null)
			{
				throw new InvalidOperationException("Internal error: Invalid XML structure!");
			}

			string value = valueAttribute.InnerText;
			

			var condition = new Condition(property, value);

			// Every child node, of any kind, is turned into a setting info, so a comment or text
			// node inside a Condition element throws. The infos keep the order they have in the
			// XML.
			foreach (var child in node.ChildNodes)
			{
				var info = BaseSettingInfo.Create(child as XmlNode);
				condition.infos.Add(info);
			}

			return condition;
		}

		#endregion


		#region Properties

		public IEnumerable<BaseSettingInfo> Infos
		{
			get
			{
				return infos;
			}
		}

		public string Property
		{
			get
			{
				return property;
			}
		}

		public string Value
		{
			get
			{
				return value;
			}
		}

		#endregion
	}
}
