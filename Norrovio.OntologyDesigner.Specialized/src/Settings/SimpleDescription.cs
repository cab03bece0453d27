/*
 * A description that names its target class through the For attribute and holds a flat list of
 * setting infos, one for each child node.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class SimpleDescription : BaseDescription
	{
		/// <summary>
		/// The constructor is private, so instances come only from Create.
		/// </summary>
		private SimpleDescription(string className)
			: base(className)
		{
			this.infos = new List<BaseSettingInfo>();
		}

		public static SimpleDescription Create(XmlNode node)
		{
			ObjectHelper.CheckNotNull(node, "node");
			if (node.Name != "SimpleDescription")
				throw new InvalidOperationException("Internal error: invalid XML structure!");

			XmlAttribute forAttr = node.Attributes["For"];
			if(forAttr == null)
				throw new InvalidOperationException("Internal error: invalid XML structure!");

			SimpleDescription descr = new SimpleDescription(forAttr.InnerText);
			// Every child node goes to BaseSettingInfo.Create without any filtering by name here.
			foreach (XmlNode child in node.ChildNodes)
			{
				BaseSettingInfo info = BaseSettingInfo.Create(child);
				descr.infos.Add(info);
			}
			return descr;
		}

		public IEnumerable<BaseSettingInfo> Infos
		{
			get { return this.infos; }
		}

		private List<BaseSettingInfo> infos;
	}
}
