/*
 * Bundles the objects the proxies share: the native definition, the current definition, the
 * template definitions and the settings repository. Proxies pass the context on to every child
 * proxy they create. The native property and relation proxies search Definition for recorded
 * changes.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.PythonAPI.Proxy
{
    public class ProxyContext
    {
		public ProxyContext(Definition native, Definition definition, IReadOnlyList<Definition> templates, SettingsRepository settingsRepository)
		{
			// Each argument goes through ObjectHelper.CheckNotNull before any property is
			// assigned.
			ObjectHelper.CheckNotNull(native, "native");
			ObjectHelper.CheckNotNull(definition, "definition");
			ObjectHelper.CheckNotNull(templates, "templates");
			ObjectHelper.CheckNotNull(settingsRepository, "settingsRepository");

			this.Native = native;
			this.Definition = definition;
			this.Templates = templates;
			this.SettingsRepository = settingsRepository;
		}

		/// <summary>
		/// The setters are private and assigned only in the constructor, so a context keeps the
		/// same four values for its lifetime.
		/// </summary>
		public Definition Native {get; private set;}
		public Definition Definition {get; private set;}
		public IReadOnlyList<Definition> Templates { get; private set; }
		public SettingsRepository SettingsRepository { get; private set; }
    }
}
