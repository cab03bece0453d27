/*
 * Builds the view model behind the OData editor. ODataEditorViewModel takes an OData object and
 * gathers the dispatcher's content classes, relations, properties and enumerations into sorted
 * choice lists. It hands these, with the settings repository, to an ODataSettingsProxy that the
 * view binds through Settings. The proxy is then given the OData object's settings and the
 * provider's list of available settings. ODataEditor finds its model through DataContext and
 * reports itself as editing an item only when that model wraps that exact instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Norrovio.OntologyDesigner.Base;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Data;
using Norrovio.OntologyDesigner.Specialized.Settings;
using Norrovio.OntologyDesigner.Common.Editors.Proxies.SettingProxies;
using Norrovio.Utils.Helpers;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    /// <summary>
    /// Interaction logic for ODataEditor.xaml
    /// </summary>
    public partial class ODataEditor : BaseEditor
    {
        public ODataEditor()
            : base()
        {
            InitializeComponent();
        }

        private ODataEditorViewModel Model
        {
            get
            {
                return (this.DataContext as ODataEditorViewModel);
            }
        }

        #region Overridden methods

        public override bool IsEditing(object item)
        {
            // This uses reference equality, not value equality: a different object that compares
            // equal does not count, and a DataContext that is missing or of another type gives
            // false.
            return Model != null && object.ReferenceEquals(Model.EditedObject, item);
        }

        #endregion
    }

    public class ODataEditorViewModel : BaseViewModel
    {
        #region Fields

        // Model objects
        private OData oData;

        // Settings manipulation
        private SettingsProxy settingsProxy;
        private ODataSettingsProvider settingsProvider;

        #endregion

        public ODataEditorViewModel(object newOData, IEditorDispatcher dispatcher)
            : base(dispatcher)
        {
            ObjectHelper.CheckNotNull(newOData, "newOData");
            if (!(newOData is OData))
                throw new ArgumentException("newOData");

            this.oData = (newOData as OData);
            settingsProvider = editorDispatcher.GetSettingsRepository().ODataSettingsProvider;

            // Each list starts with an entry wrapping null, joined to the dispatcher's items.
            // Union drops duplicates by the info type's equality, and OrderBy with the type's
            // Comparer then decides where the null entry ends up, so it is not sure to stay first.
            // The next three lists repeat this pattern.
            var allContentClasses = new ContentClassInfo[] { new ContentClassInfo(null) }
                .Union(editorDispatcher.GetContentClasses().Select(c => new ContentClassInfo(c)))
                .OrderBy(c => c, ContentClassInfo.Comparer)
                .ToList();

            var allRelations = new RelationInfo[] { new RelationInfo(null) }
                .Union(editorDispatcher.GetRelations().Select(r => new RelationInfo(r)))
                .OrderBy(r => r, RelationInfo.Comparer)
                .ToList();

            var allProperties = new PropertyInfo[] { new PropertyInfo(null) }
                .Union(editorDispatcher.GetProperties().Select(p => new PropertyInfo(p)))
                .OrderBy(p => p, PropertyInfo.Comparer)
                .ToList();

            var allEnumerations = new EnumerationInfo[] { new EnumerationInfo(null) }
                .Union(editorDispatcher.GetEnumerations().Select(e => new EnumerationInfo(e)))
                .OrderBy(e => e, EnumerationInfo.Comparer)
                .ToList();

            this.settingsProxy = new ODataSettingsProxy(allContentClasses, allRelations, allProperties, allEnumerations, editorDispatcher.GetSettingsRepository());
            settingsProxy.Settings = oData.Settings;
            settingsProxy.AvailableSettings = settingsProvider.GetInfos();
        }
        #region Properties
        public SettingsProxy Settings { get { return this.settingsProxy; } }

        public override BaseObject EditedObject
        {
            get { return this.oData; }
        }
        #endregion
    }
}
