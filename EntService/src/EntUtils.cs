using System;
using System.Diagnostics;

namespace EntUtils
{
    /// <summary>
    /// Texts the service builds titles from; each text is also its key in the translation table.
    /// </summary>
    public static class Strings
    {
        public const string FilenamePrefix = "File: ";
    }

    /// <summary>
    /// Reports the errors the service catches to its event-log source, which the EventLog tool
    /// creates in the log "Magnet".
    /// </summary>
    public static class ErrorLog
    {
        public const string Source = "Magnet.EntService";

        public static void Report(Exception ex)
        {
            try
            {
                EventLog.WriteEntry(Source, ex.ToString(), EventLogEntryType.Error);
            }
            catch (Exception)
            {
                // Without the source (tool not run, no right to create it) the error stays unlogged.
            }
        }
    }
}
