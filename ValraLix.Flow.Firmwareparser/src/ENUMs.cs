using System;

namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// Message type enumerator to classify parsing messages.
    /// </summary>
    public enum ParsingMessagePriority
    {
        /// <summary>
        /// Provides additional informations.
        /// </summary>
        Information,

        /// <summary>
        /// Provides warnings whith possible unwanted system behavior.
        /// </summary>
        Warning,

        /// <summary>
        /// Provides mandatory system failures.
        /// </summary>
        Error
    }

    /// <summary>
    /// Flags for the output doxygen should generate.
    /// </summary>
    [Flags]
    public enum DoxygenOutput
    {
        /// <summary>
        /// No output will be genereted at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// Create a HTML output.
        /// </summary>
        Html = 1,

        /// <summary>
        /// Create a LaTex output.
        /// </summary>
        LaTex = 2,

        /// <summary>
        /// Create a RTF output.
        /// </summary>
        Rtf = 4,

        /// <summary>
        /// Create a MAN output.
        /// </summary>
        Man = 8,

        /// <summary>
        /// Create an XML output.
        /// </summary>
        Xml = 16
    }
}
