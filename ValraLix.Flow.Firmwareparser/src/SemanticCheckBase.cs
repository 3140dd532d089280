using System.Collections.Generic;

namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// A rule on a code description. Each check reports what breaks its rule as error messages,
    /// the text led by the check's number (for example "001a: ...").
    /// </summary>
    public abstract class SemanticCheckBase
    {
        private readonly IList<ParsingMessage> messages;

        protected SemanticCheckBase(IList<ParsingMessage> messages)
        {
            this.messages = messages;
        }

        public abstract void Check(CodeDescription doc);

        protected void ReportError(string number, string format, params object[] args)
        {
            messages.Add(new ParsingMessage(ParsingMessagePriority.Error, number + ": " + string.Format(format, args), null, 0));
        }

        /// <summary>
        /// A C type ending in "*" (or a reference "&amp;") is a pointer.
        /// </summary>
        protected static bool IsPointer(string type)
        {
            string t = (type ?? "").Trim();
            return t.EndsWith("*") || t.EndsWith("&");
        }

        /// <summary>
        /// Any named type that is not a pointer is passed by value.
        /// </summary>
        protected static bool IsValue(string type)
        {
            return (type ?? "").Trim().Length > 0 && !IsPointer(type);
        }
    }
}
