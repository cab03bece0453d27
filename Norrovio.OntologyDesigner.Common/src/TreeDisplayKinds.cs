/*
 * Three ways to order a tree: alphabetically, by inheritance or by namespace, each with a
 * Description holding its text.
 */
using System.ComponentModel;

namespace Norrovio.OntologyDesigner.Common
{
	public enum TreeDisplayKinds
	{
		[Description("Alphabetically")]
		Alphabetically,
		[Description("By inheritance")]
		ByInheritance,
		[Description("By namespace")]
		ByNamespace
	}
}
