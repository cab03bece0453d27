/*
 * Seven time units, ordered from Seconds to Years, with the values 0 through 6.
 */
namespace Norrovio.OntologyDesigner.Common.Editors.Proxies.DataValueProxies
{
	public enum TimeUnits
	{
		Seconds,
		Minutes,
		Hours,
		Days,
		Weeks,
		Months,
		Years
	}
}
