/*
 * Reads a Description element into a class name, taken from its For attribute, and an ordered list
 * of conditions. The conditions are exposed by enumeration so that providers can query them with
 * LINQ.
 */
using Norrovio.Utils.Helpers;
using System;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class Description : BaseDescription, IEnumerable<Condition>
	{
		#region Fields

		private List<Condition> conditions;

		#endregion


		#region Constructors
		private Description(string className) : base(className)
		{
			conditions = new List<Condition>();
		}

		public static Description Create(System.Xml.XmlNode node)
		{
			ObjectHelper.CheckNotNull(node, "node");

			if (node.Name != "Description")
			{
				throw new InvalidOperationException("Internal error: invalid XML structure!");
			}

			// For is required. Its text becomes the class name, which the base constructor rejects
			// if it is blank.
			var forAttribute = node.Attributes["For"];
			if (forAttribute == null)
			{
				throw new InvalidOperationException("Internal error: invalid XML structure!");
			}


			var description = new Description(forAttribute.InnerText);


			foreach (var child in node.ChildNodes)
			{
				// Only children named "Condition" are read. Other elements, comments and text
				// nodes are skipped here, unlike inside a Condition.
				if ((child as System.Xml.XmlNode).Name == "Condition")
				{
					Condition condition = Condition.Create(child as System.Xml.XmlNode);
					description.conditions.Add(condition);
				}
			}

			return description;
		}

		#endregion


		#region Methods

		public IEnumerator<Condition> GetEnumerator()
		{
			return conditions.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return conditions.GetEnumerator();
		}

		#endregion
	}
}
