/*
 * Names two flow modes for containers, Normal and SameColumn, which have the values 0 and 1.
 */
namespace Norrovio.OntologyDesigner.Common.Controls.Containers
{
	public enum FlowBehaviors
	{
		Normal,
		SameColumn
	}
}
