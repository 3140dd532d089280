/*
 * Declares the data flow model's copy closure filter classes, which add no members to
 * CopyClosureFilter.
 */
using Microsoft.VisualStudio.Modeling;
using System;

namespace ValraLix.Flow.DataFlow
{
    [CLSCompliant(true)]
    public class DataFlowCopyClosureBase : CopyClosureFilter, IElementVisitorFilter
    {
    }

    [CLSCompliant(true)]
    public class DataFlowCopyClosure : DataFlowCopyClosureBase, IElementVisitorFilter
    {
    }
}
