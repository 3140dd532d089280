using System;

namespace ValraLix.Flow.HardwareDescription.Data
{
    /// <summary>
    /// Data class for comments.
    /// Do not remove/change the name of
    /// properties in subclasses because
    /// that would break the running serialization.
    /// </summary>
    [CLSCompliant(true)]
    public class CommentData
    {
        #region Public Properties

        /// <summary>
        /// Free comment text; a comment holds no Guid and cannot be found by the finder methods.
        /// </summary>
        public string Text { get; set; }
        #endregion
    }
}
