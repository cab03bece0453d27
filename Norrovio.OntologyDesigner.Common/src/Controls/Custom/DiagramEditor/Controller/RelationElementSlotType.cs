/*
 * Two relation slot kinds, Children and Parents, each marked with a Description attribute that
 * holds the same word.
 */
using System.ComponentModel;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Controller
{
	public enum RelationElementSlotType
	{
		[Description("Children")]
		Children,
		[Description("Parents")]
		Parents
	}
}
