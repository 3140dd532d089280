using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;
using ValraLix.Dsl.CompartmentMapping;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Deletion rule for EnablableDomainClass
	/// </summary>
	[RuleOn(typeof(InputField), FireTime = TimeToFire.TopLevelCommit)]
	[RuleOn(typeof(OutputField), FireTime = TimeToFire.TopLevelCommit)]
	[RuleOn(typeof(EventField), FireTime = TimeToFire.TopLevelCommit)]
	public class SourceOrTargetOfEnableableRelationshipDeletingRule : CompartmentEntryDeletingRuleBase<EnableableShapeMappedDomainClass, ModelElement, EnableableRelationship, EnableableShapeMappedDomainClass, ModelElement>
	{
		#region CompartmentEntryDeletingRuleBase<EnableableShapeMappedDomainClass,ModelElement,EnableableRelationship,EnableableShapeMappedDomainClass,ModelElement> Overrides

		/// <summary>
		/// Retrieve an instance of the rule builder class.
		/// </summary>
		protected override ValraLix.Dsl.CompartmentMapping.CompartmentMappingBuilderBase<EnableableShapeMappedDomainClass, ModelElement, EnableableRelationship, EnableableShapeMappedDomainClass, ModelElement> GetBuilderInstance()
		{
			// The deletion rule and the static facade share this one instance, so both apply the
			// same mapping rules.
			return EnableableRelationshipBuilder.builder;
		}

		#endregion // CompartmentEntryDeletingRuleBase<EnableableShapeMappedDomainClass,ModelElement,EnableableRelationship,EnableableShapeMappedDomainClass,ModelElement> Overrides
	}

	/// <summary>
	/// Builder class for EnableableRelationships
	/// </summary>
	public static class EnableableRelationshipBuilder
	{
		/// <summary>
		/// Single shared instance; every static method below only forwards to it.
		/// </summary>
		internal static readonly EnableableRelationshipBuilderInstance builder = new EnableableRelationshipBuilderInstance();

		#region Inplementation

		/// <summary>
		/// Determines whether the specified candidate can be accepted as a source
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			return builder.CanAcceptSource(candidate);
		}

		/// <summary>
		/// Determines whether the specified candidate can be accepted as a target
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			return builder.CanAcceptTarget(candidate);
		}

		/// <summary>
		/// Determines whether the specified source and target can be accepted as a pair
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			return builder.CanAcceptSourceAndTarget(candidateSource, candidateTarget);
		}

		/// <summary>
		/// Connects the specified source and target
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			return builder.Connect(source, target);
		}

		#endregion // Inplementation
	}

	/// <summary>
	/// Rules for linking a Comment (source) to an EnableableDomainClass (target). At most one such
	/// link may exist between the same pair.
	/// </summary>
	public static class CommentReferencesEnableableDomainClassesBuilder
	{
		#region Inplementation

		/// <summary>
		/// Determines whether the specified candidate can be accepted as a source
		/// </summary>
		/// <param name="candidate"></param>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null)
				return false;

			if (candidate is Comment)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the specified candidate can be accepted as a target
		/// </summary>
		/// <param name="candidate"></param>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
				return false;
			if (candidate is EnableableDomainClass)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the specified source and target can be accepted as a pair
		/// </summary>
		/// <param name="candidateSource"></param>
		/// <param name="candidateTarget"></param>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a non-null target is a caller error and throws; both null just
			// reports false.
			if (candidateSource == null)
			{
				if (candidateTarget != null)
					throw new ArgumentNullException("candidateSource");
				return false;
			}

			bool result = CanAcceptSource(candidateSource);

			// With no target yet, while the source is still being chosen, the answer is whether
			// the source alone is acceptable.
			if (!(result && candidateTarget != null))
				return result;

			if (candidateSource is Comment && candidateTarget is EnableableDomainClass)
			{
				Comment comment = (Comment)candidateSource;
				EnableableDomainClass enableable = (EnableableDomainClass)candidateTarget;
				if (enableable != null && comment != null)
				{
					// Refuse a second link between the same comment and element.
					if (CommentReferencesEnableableDomainClasses.GetLinks(comment, enableable).Count > 0)
						return false;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Connects the specified source and target
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			// Wrong types and duplicate pairs fail here and end in the InvalidOperationException
			// below.
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is Comment && target is EnableableDomainClass)
				{
					Comment comment = (Comment)source;
					EnableableDomainClass enableable2 = (EnableableDomainClass)target;
					ElementLink link = new CommentReferencesEnableableDomainClasses(comment, enableable2);

					// Only link classes that declare a name property get a generated unique name.
					if (DomainClassInfo.HasNameProperty(link))
					{
						DomainClassInfo.SetUniqueName(link);
					}

					return link;
				}
			}

			System.Diagnostics.Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}

		#endregion // Inplementation
	}
}
