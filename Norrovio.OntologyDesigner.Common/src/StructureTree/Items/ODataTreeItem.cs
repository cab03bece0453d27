/*
 * Wraps an OData ontology object as a structure-tree node, taking its native and template flags
 * from the object's definition metadata.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.StructureTree.Items
{
    public class ODataTreeItem : StructureTreeItem
    {
        private OData oData;

        /// <summary>
        /// oData.Metadata must be a DefinitionMetadata; otherwise the cast yields null and reading
        /// IsNative throws.
        /// </summary>
        public ODataTreeItem(OData oData, string newIconResourceKey, bool sortChildren = true) :
            base((oData.Metadata as DefinitionMetadata).IsNative, (oData.Metadata as DefinitionMetadata).IsTemplate, newIconResourceKey, sortChildren)
        {
            this.oData = oData;
        }
        public override Norrovio.OntologyDesigner.Base.Ontology.BaseObject Data
        {
            get { return oData; }
        }

        /// <summary>
        /// The name is the same for every instance, whatever the wrapped object holds.
        /// </summary>
        public override string Name
        {
            get { return "OData"; }
        }
    }
}
