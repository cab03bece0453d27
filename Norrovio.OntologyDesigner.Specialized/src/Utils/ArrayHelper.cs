/*
 * Joins any number of arrays into one new array, keeping their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public static class ArrayHelper
	{
		public static T[] Concat<T>(params T[][] list)
		{
			// The result is sized from the summed lengths, so {1,2} and {3} become {1,2,3}, and no
			// arrays at all give an empty array.
			var result = new T[list.Sum(a => a.Length)];
			int offset = 0;
			for (int index = 0; index < list.Length; ++index)
			{
				list[index].CopyTo(result, offset);
				offset += list[index].Length;
			}

			return result;
		}
	}
}
