using System;

namespace Privobex.NuGet.Packages.Installation
{
    /// <summary>
    /// Event arguments for ProgressChanged events.
    /// </summary>
    public class InstallProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the InstallProgressChangedEventArgs class.
        /// </summary>
        /// <param name="level">Message level.</param>
        /// <param name="message">Message text.</param>
        public InstallProgressChangedEventArgs(LogMessageLevel level, string message)
        {
            // The message is stored as given and may be null.
            this.Level = level;
            this.Message = message;
        }

        /// <summary>
        /// Gets the log message level.
        /// </summary>
        public LogMessageLevel Level { get; private set; }
        /// <summary>
        /// Gets the log message.
        /// </summary>
        public string Message { get; private set; }
    }
}
