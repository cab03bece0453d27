/*
 * Edits a setting holding a collection of content-class references. It plugs
 * ContentClassReferencesSetting into the generic collection proxy and builds its collection proxy
 * directly with availableClasses, so the reflection-based construction in the base is not used.
 */
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies
{
    public class ContentClassReferencesSettingProxy :
        CollectionSettingProxy<ClassReferenceCollectionProxy, ContentClassReferenceCollection, ClassReferenceProxy, ContentClassReference, ContentClassReferencesSetting>
    {
        /// <summary>
        /// Passed to every collection proxy it builds, both for the local setting and for inherited
        /// ones.
        /// </summary>
        private IEnumerable<ContentClassInfo> availableClasses;

        protected override ContentClassReferenceCollection ExtractData(ContentClassReferencesSetting setting)
        {
            // Also satisfies the abstract contract, although CreateCollectionProxy below reads
            // Classes directly.
            return setting.Classes;
        }
        protected override ClassReferenceCollectionProxy CreateCollectionProxy(BaseSetting setting)
        {
            // Called by the base both for the local setting and for an inherited one, so both
            // views resolve references against the same available classes.
            return new ClassReferenceCollectionProxy((setting as ContentClassReferencesSetting).Classes, this.availableClasses);
        }

        public ContentClassReferencesSettingProxy(ISettingsProxyAccess access, string key, bool isEditable, string title, string description, string link, IEnumerable<ContentClassInfo> availableClasses) :
            base(access, key, isEditable, title, description, link)
        {
            ObjectHelper.CheckNotNull(availableClasses, "availableClasses");

            this.availableClasses = availableClasses;
        }

        public override bool MatchesSetting(BaseSetting setting)
        {
            // The key must match and the type must be ContentClassReferencesSetting; a same-key
            // setting of another type is not claimed.
            return setting.Key.Value == Key  &&  setting is ContentClassReferencesSetting;
        }
    }
}
