namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Base rule class.
    /// </summary>
    internal class FixUpDiagramBase : global::Microsoft.VisualStudio.Modeling.AddRule
    {
        /// <summary>
        /// Determines whether diagram fixup can be skipped for the given element.
        /// </summary>
        /// <param name="childElement">ChildElement for this rule</param>
        /// <returns>Whether or not to skip fixup.</returns>
        protected virtual bool SkipFixup(global::Microsoft.VisualStudio.Modeling.ModelElement childElement)
        {
            // Elements deleted later in the same transaction, before the commit, get no diagram
            // fixup.
            return childElement.IsDeleted;
        }
    }
}
