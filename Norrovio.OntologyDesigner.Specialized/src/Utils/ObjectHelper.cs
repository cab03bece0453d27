using System;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
	public static class ObjectHelper
	{
		/// <summary>
		/// Applies Step to a possibly null object. Null input gives null instead of calling Step.
		/// </summary>
		public static U Traverse<T, U>(this T obj, Func<T, U> Step)
			where T : class
			where U : class
		{
			if (obj == null) {
				return null;
			}

			return Step(obj);
		}

		/// <summary>
		/// Casts an object to T; null when it is not a T.
		/// </summary>
		public static T As<T>(this object obj) where T : class {
			return obj as T;
		}

		/// <summary>
		/// Lazily yields extract(obj) and then steps forward while the condition holds. A condition
		/// that never turns false gives an endless sequence.
		/// </summary>
		public static IEnumerable<U> For<T, U>(this T obj, Func<T, U> extract, Func<T, bool> continueCondition, Func<T, T> step) {
			while (continueCondition(obj)) {
				yield return extract(obj);
				obj = step(obj);
			}
		}
	}
}
