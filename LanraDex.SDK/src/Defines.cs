/*
 * Holds one decoded network line: sender ID, text or bulk lines, command name, and whether it was
 * an event, response or unknown.
 */
using System;
using System.Collections.Generic;

namespace LanraDex.SDK
{
    public class NetworkMessage
    {
        public int SourceID;
        public String Message;
        public List<String> BulkMessage;
        public MessageTypes MessageType = MessageTypes.Unknown;
        public String CommandName;
        public String OriginalMessage;
    }

    public enum MessageTypes
    {
        Event,
        Response,
        Unknown
    }
}
