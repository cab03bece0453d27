/*
 * Signature for handlers of an open-item request, which pass the sender and
 * RequestOpenItemEventArgs.
 */
namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public delegate void RequestOpenItemDelegate(object sender, RequestOpenItemEventArgs args);
}
