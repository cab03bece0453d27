/*
 * Four rules apply the same namespace checks to content classes, enumerations, property classes
 * and relations. A blank namespace is an error, except for content classes named exactly
 * ContentBase or InnerContentBase. A namespace containing "WAF.Engine.Content." anywhere is a
 * second, independent error, and a blank namespace can never trigger both.
 */
using System;
using System.Collections.Generic;
using Norrovio.OntologyDesigner.Base.Verifier;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Specialized.Verifier.SpecificRules
{
	public class ContentClassNamespaceRules : BaseRule<ContentClass>
	{
		public override List<Issue> Verify(ContentClass instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();

			// The exemption compares ClassName case-sensitively, so "contentbase" still needs a
			// namespace.
			if (string.IsNullOrWhiteSpace(instance.Namespace.Value) && instance.ClassName.Value != "ContentBase" && instance.ClassName.Value != "InnerContentBase")
			{
				issues.Add(new Issue(instance, "Content class must have namespace set!", IssueLevels.Error));
			}

			// The null check is needed because the blank check above does not return early. The
			// search is not anchored: "My.WAF.Engine.Content.Items" is reported, while
			// "WAF.Engine.Content" without the trailing dot is not.
			if (instance.Namespace.Value != null && instance.Namespace.Value.IndexOf("WAF.Engine.Content.") != -1)
			{
				issues.Add(new Issue(instance, "Content classes namespace must not contain prefix \"WAF.Engine.Content.\"", IssueLevels.Error));
			}

			return issues;
		}
	}

	/// <summary>
	/// Unlike content classes, enumerations have no name-based exemption from the namespace
	/// requirement.
	/// </summary>
	public class EnumerationNamespaceRules : BaseRule<Enumeration>
	{
		public override List<Issue> Verify(Enumeration instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();

			if (string.IsNullOrWhiteSpace(instance.Namespace.Value))
			{
				issues.Add(new Issue(instance, "Enumeration must have namespace set!", IssueLevels.Error));
			}
			if (instance.Namespace.Value != null && instance.Namespace.Value.IndexOf("WAF.Engine.Content.") != -1)
			{
				issues.Add(new Issue(instance, "Enumeration's namespace must not contain prefix \"WAF.Engine.Content.\"", IssueLevels.Error));
			}

			return issues;
		}
	}

	/// <summary>
	/// Property classes follow the same two checks with no exemptions.
	/// </summary>
	public class PropertyClassNamespaceRules : BaseRule<PropertyClass>
	{
		public override List<Issue> Verify(PropertyClass instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();

			if (string.IsNullOrWhiteSpace(instance.Namespace.Value))
			{
				issues.Add(new Issue(instance, "Property class must have namespace set!", IssueLevels.Error));
			}
			if (instance.Namespace.Value != null && instance.Namespace.Value.IndexOf("WAF.Engine.Content.") != -1)
			{
				issues.Add(new Issue(instance, "Property classes namespace must not contain prefix \"WAF.Engine.Content.\"", IssueLevels.Error));
			}

			return issues;
		}
	}

	/// <summary>
	/// Relations follow the same two checks with no exemptions.
	/// </summary>
	public class RelationNamespaceRules : BaseRule<Relation>
	{
		public override List<Issue> Verify(Relation instance, VerificationContext context)
		{
			List<Issue> issues = new List<Issue>();

			if (string.IsNullOrWhiteSpace(instance.Namespace.Value))
			{
				issues.Add(new Issue(instance, "Relation must have namespace set!", IssueLevels.Error));
			}
			if (instance.Namespace.Value != null && instance.Namespace.Value.IndexOf("WAF.Engine.Content.") != -1)
			{
				issues.Add(new Issue(instance, "Relation's namespace must not contain prefix \"WAF.Engine.Content.\"", IssueLevels.Error));
			}

			return issues;
		}
	}
}
