/*
 * Pairs a boolean outcome with a sequence of verifier Issue objects; both are set once in the
 * constructor and have private setters, so other classes can only read them.
 */
using System.Collections.Generic;
using Norrovio.Utils.Helpers;
using Norrovio.OntologyDesigner.Base.Verifier;

namespace Norrovio.OntologyDesigner.Specialized.Fixing
{
	public class FixResult
	{
		public IEnumerable<Issue> Issues {
			get;
			private set;
		}

		public bool Result {
			get;
			private set;
		}

		public FixResult(bool result, IEnumerable<Issue> issues)
		{
			ObjectHelper.CheckNotNull(issues, "issues");

			this.Result = result;
			this.Issues = issues;
		}
	}
}
