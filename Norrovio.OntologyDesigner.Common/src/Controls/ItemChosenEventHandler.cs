/*
 * Event signature for choosing an item; it passes the sender and ItemChosenEventArgs.
 */
namespace Norrovio.OntologyDesigner.Common.Controls
{
	public delegate void ItemChosenEventHandler(object sender, ItemChosenEventArgs args);
}
