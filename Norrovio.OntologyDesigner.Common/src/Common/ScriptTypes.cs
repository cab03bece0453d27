/*
 * Lists three script kinds; their numeric values run from zero in the order declared.
 */
namespace Norrovio.OntologyDesigner.Common.Common
{
	public enum ScriptTypes
	{
		Internal,
		Embedded,
		Project
	}
}
