/*
 * Base for providers that answer settings queries from a description. The description must not be
 * null, and subclasses reach it through a protected readonly field.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public abstract class BaseSettingsProvider
	{
		#region Fields

		protected readonly BaseDescription description;

		#endregion


		#region Constructors

		public BaseSettingsProvider(BaseDescription description)
		{
			ObjectHelper.CheckNotNull(description, "description");
			this.description = description;
		}

		#endregion
	}
}
