/*
 * Holds the text of one comment in a datastructure model.
 */
namespace ValraLix.Flow.Datastructures.Data
{
    using System;

    [CLSCompliant(true)]
    public class CommentData
    {
        public string Text { get; set; }
    }
}
