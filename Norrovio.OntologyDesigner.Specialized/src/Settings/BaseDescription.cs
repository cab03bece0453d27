/*
 * Holds the class name that a settings description is for. The name is checked once in the
 * constructor and cannot be changed afterwards.
 */
using System;

namespace Norrovio.OntologyDesigner.Specialized.Settings
{
	public class BaseDescription
	{
		#region Fields

		private string className;

		#endregion


		#region Constructors

		public BaseDescription(string className)
		{
			// The name is rejected if it is null, empty or only whitespace.
			if (string.IsNullOrWhiteSpace(className))
			{
				throw new ArgumentException("className");
			}

			this.className = className;
		}

		#endregion


		#region Properties

		public string ClassName
		{
			get
			{
				return className;
			}
		}

		#endregion
	}
}
