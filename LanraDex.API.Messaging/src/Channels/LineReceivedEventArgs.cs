/*
 * Event argument types that each carry a single line of text: one for a line received on a
 * channel, one for a line sent on it.
 */
using System;

namespace LanraDex.API.Messaging.Channels
{
    public class LineReceivedEventArgs : System.EventArgs
    {
        public string Received;

        public LineReceivedEventArgs(string received)
        {
            Received = received;
        }
    }

    public class LineSubmittedEventArgs : System.EventArgs
    {
        public string Submitted;

        public LineSubmittedEventArgs(string submitted)
        {
            Submitted = submitted;
        }
    }
}
