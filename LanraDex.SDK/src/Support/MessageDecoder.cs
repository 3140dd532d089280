using System;
using System.Collections.Generic;

namespace LanraDex.SDK.Support
{
    static class MessageDecoder
    {
        /// <summary>
        /// Determines if the message was an event.
        /// </summary>
        public static Boolean IsEvent(String message)
        {
            // the [XX:!] is in the first part of the message
            String[] parser = message.Split(new Char[] { ':' }, 2);

            // Only the first ':' separates; a line without one counts as not an
            // event.
            if (parser.Length == 2)
                return parser[1][0] == '!';

            return false;
        }

        /// <summary>
        /// Extracts the sender id.
        /// </summary>
        public static Int32 ExtractSender(String message)
        {
            String source = "-1";

            // Takes the text between the first character and the first ':', e.g. "[12:!] x" gives
            // 12; a line without ':' throws.
            source = message.Substring(1, message.IndexOf(':') - 1);

            return Convert.ToInt32(source);
        }

        public static NetworkMessage DecodeMessage(String message)
        {
            NetworkMessage response = new NetworkMessage();

            response.OriginalMessage = message;

            String[] parser;

            // Example: "[5:id] 7" gives "5:id", so SourceID 5, CommandName "id", type Response and
            // Message "7".
            String sourceCommand = message.Split(new Char[] { ' ' })[0].Trim(new Char[] { '[', ']' });

            parser = sourceCommand.Split(new Char[] { ':' });

            response.SourceID = Convert.ToInt32(parser[0]);

            response.MessageType = MessageTypes.Unknown;

            // A first word with no ':' leaves the type Unknown and CommandName null.
            if (parser.Length == 2)
            {
                response.CommandName = parser[1];

                if (response.CommandName == "!")
                    response.MessageType = MessageTypes.Event;
                else
                    response.MessageType = MessageTypes.Response;
            }

            // Message is everything after the first ']', trimmed; without a ']' the whole line is
            // kept.
            response.Message = message.Remove(0, message.IndexOf(']') + 1).Trim();

            return response;
        }


        /// <summary>
        /// Decodes a multi line message.
        /// </summary>
        public static NetworkMessage DecodeMessage(List<String> message)
        {
            NetworkMessage response = new NetworkMessage();

            response.OriginalMessage = String.Join("\r\n", message.ToArray());
            response.BulkMessage = new List<String>();

            // Bulk lines name the command instead of a source, e.g. "[network:start] 2" gives
            // CommandName "network"; the source is not known.
            response.SourceID = -1;

            if (message.Count > 0)
            {
                String[] parser = message[0].Split(new Char[] { ' ' })[0].Trim(new Char[] { '[', ']' }).Split(new Char[] { ':' });

                if (parser.Length == 2)
                {
                    response.CommandName = parser[0];
                    response.MessageType = MessageTypes.Response;
                }
            }

            // Each line without its "[command:part]" prefix, start and end lines included.
            foreach (String line in message)
                response.BulkMessage.Add(line.Remove(0, line.IndexOf(']') + 1).Trim());

            response.Message = String.Join("\r\n", response.BulkMessage.ToArray());

            return response;
        }
    }
}
