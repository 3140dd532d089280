using System;

namespace ValraLix.Flow.HardwareDescription.DataService
{
    /// <summary>
    /// Exception used when a project has not just exactly one 
    /// hardware description model inside.
    /// </summary>
    public class WrongNumberOfHardwareDescriptionException : ApplicationException
    {
        /// <summary>
        /// Zero picks the "no description" message and any other count picks the "more than one"
        /// message, so the caller passes the actual count found.
        /// </summary>
        public WrongNumberOfHardwareDescriptionException(int numberOfHardwareDescriptions) : base(numberOfHardwareDescriptions == 0 ? "The project contains no hardware description." : "The project contains more than one hardware descroption.")
        {
        }
    }
}
