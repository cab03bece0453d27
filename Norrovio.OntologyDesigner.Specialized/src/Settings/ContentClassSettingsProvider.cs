/*
 * Finds the setting infos that apply to a content class type by searching the conditions of the
 * description.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class ContentClassSettingsProvider : BaseSettingsProvider
	{
		#region Fields

		#endregion


		#region Constructors

		public ContentClassSettingsProvider(Description description) : base(description)
		{
		}

		#endregion


		#region Methods

		/// <summary>
		/// Takes the first condition whose Property is "ContentClassType.Value" and whose Value
		/// equals the enum's ToString name. It returns null, not an empty sequence, when no
		/// condition matches.
		/// </summary>
		public IEnumerable<BaseSettingInfo> GetInfos(ContentClassTypes contentClassType)
		{
			var condition = (description as Description).Where(cond => 
				cond.Property == "ContentClassType.Value" && 
				cond.Value == contentClassType.ToString()).FirstOrDefault();

			if (condition != null)
			{
				return condition.Infos;
			}

			return null;
		}

		#endregion Methods
	}
}
