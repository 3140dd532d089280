using System;

namespace ValraLix.Dsl.UserRestrictions
{
    /// <summary>
    /// Restricts one domain property of the class in one restriction mode (the file kind the store
    /// was opened for, see <see cref="UserRestrictionProvider.SetRestrictionMode"/>), or in one
    /// context in every mode. Derived classes inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RestrictedPropertyAttribute : Attribute
    {
        public RestrictedPropertyAttribute(int restrictionMode, string propertyName, Restriction restriction)
        {
            RestrictionMode = restrictionMode;
            PropertyName = propertyName;
            Restriction = restriction;
        }

        public RestrictedPropertyAttribute(RestrictionContext context, string propertyName, Restriction restriction)
        {
            Context = context;
            PropertyName = propertyName;
            Restriction = restriction;
        }

        /// <summary>The mode the restriction applies in; null when it is declared for a context.</summary>
        public int? RestrictionMode { get; private set; }

        /// <summary>The context the restriction applies in (in every mode); null when it is declared for a mode.</summary>
        public RestrictionContext? Context { get; private set; }

        public string PropertyName { get; private set; }

        public Restriction Restriction { get; private set; }

        internal bool AppliesTo(int mode, RestrictionContext? context)
        {
            return RestrictionAttributeMatch.Applies(RestrictionMode, Context, mode, context);
        }
    }

    /// <summary>
    /// Allows or refuses merging (adding through the toolbox or the explorer) elements of the named
    /// kind into the class in one restriction mode, or in one context in every mode. restricted =
    /// true refuses the merge, false allows it. Derived classes inherit it; the most derived class
    /// that declares one for the mode and kind decides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RestrictElementMergeAttribute : Attribute
    {
        public RestrictElementMergeAttribute(int restrictionMode, string mergeName, bool restricted)
        {
            RestrictionMode = restrictionMode;
            MergeName = mergeName;
            Restricted = restricted;
        }

        public RestrictElementMergeAttribute(RestrictionContext context, string mergeName, bool restricted)
        {
            Context = context;
            MergeName = mergeName;
            Restricted = restricted;
        }

        public int? RestrictionMode { get; private set; }

        public RestrictionContext? Context { get; private set; }

        public string MergeName { get; private set; }

        public bool Restricted { get; private set; }

        internal bool AppliesTo(int mode, RestrictionContext? context)
        {
            return RestrictionAttributeMatch.Applies(RestrictionMode, Context, mode, context);
        }
    }

    /// <summary>
    /// Names a property whose restriction the element works out itself, through
    /// <see cref="ISupportsUserRestrictions.GetRestriction"/>, in every mode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class CustomRestrictedPropertyAttribute : Attribute
    {
        public CustomRestrictedPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    /// <summary>
    /// An element that works out the restriction of the properties its
    /// <see cref="CustomRestrictedPropertyAttribute"/>s name from its own state.
    /// </summary>
    public interface ISupportsUserRestrictions
    {
        Restriction GetRestriction(string property);
    }

    internal static class RestrictionAttributeMatch
    {
        /// <summary>
        /// A mode attribute applies when the store is in that mode. A context attribute applies in
        /// every mode, in its context, or wherever the caller names no context.
        /// </summary>
        internal static bool Applies(int? attributeMode, RestrictionContext? attributeContext, int mode, RestrictionContext? context)
        {
            if (attributeMode.HasValue)
                return attributeMode.Value == mode;
            return !context.HasValue || attributeContext == context;
        }
    }
}
