using System;

namespace Magnet.BasicServicesModel
{
    /// <summary>
    /// Exception thrown from all DataManagers.
    /// </summary>
    public class DataManagerException : MagnetServerException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Code">The Error code</param>
        /// <param name="message">A messeg describing the error.</param>
        /// <param name="DetailedMessage">A detailed messege describing the error.</param>
        public DataManagerException(long Code, string message, string DetailedMessage)
            : base(Code, message, DetailedMessage)
        {
        }
    }

    /// <summary>
    /// Exception thrown from all DeviceManagers.
    /// </summary>
    public class DeviceManagerException : MagnetServerException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Code">The Error code</param>
        /// <param name="message">A messeg describing the error.</param>
        /// <param name="DetailedMessage">A detailed messege describing the error.</param>
        public DeviceManagerException(long Code, string message, string DetailedMessage)
            : base(Code, message, DetailedMessage)
        {
        }
    }
}
