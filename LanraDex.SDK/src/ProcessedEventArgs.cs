namespace LanraDex.SDK
{
    using System;

    /// <summary>
    /// Defines an event that can be handled by handlers.
    /// </summary>
    public class ProcessedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new processed event.
        /// </summary>
        public ProcessedEventArgs()
        {
            // Handlers set Processed to true to stop the node logging the message as unhandled.
            Processed = false;
        }

        /// <summary>
        /// Defines if the event was processed.
        /// </summary>
        public Boolean Processed;
    }
}
