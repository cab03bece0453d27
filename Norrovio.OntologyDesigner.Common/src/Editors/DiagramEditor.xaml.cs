/*
 * Code-behind for the diagram editor view; it only calls InitializeComponent, so everything else
 * the view shows comes from the markup that InitializeComponent loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using System.Xml.Serialization;

using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Specialized.Utils;
using Norrovio.OntologyDesigner.Common.Controls.Custom;
using Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller;
using Norrovio.OntologyDesigner.Common.Editors.Proxies;
using Norrovio.OntologyDesigner.Common.Utils;

namespace Norrovio.OntologyDesigner.Common.Editors
{
    public partial class DiagramEditor : BaseEditor
    {       

        public DiagramEditor()
        {
            InitializeComponent();
        }
    }
}
