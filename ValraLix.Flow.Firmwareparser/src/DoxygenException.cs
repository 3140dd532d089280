using System;
using System.Runtime.Serialization;

namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// Thrown when doxygen reports an error where none is allowed, for example while writing its
    /// configuration template.
    /// </summary>
    [Serializable]
    public class DoxygenException : Exception
    {
        public DoxygenException() { }

        public DoxygenException(string message) : base(message) { }

        public DoxygenException(string message, Exception inner) : base(message, inner) { }

        protected DoxygenException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
