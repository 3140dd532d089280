/*
 * Exception type thrown by the channels, for example when a request is made while the channel is
 * busy or when a serial port cannot be opened.
 */
using System;
using System.Runtime.Serialization;

namespace LanraDex.API.Messaging.Channels
{
    [global::System.Serializable]
    public class ChannelException : Exception
    {
        public ChannelException()
        {}

        public ChannelException(string message) : base(message) { }
        public ChannelException(string message, Exception innerException)
            : base(message, innerException) { }
        public ChannelException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
