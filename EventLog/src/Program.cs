using System.Diagnostics;


namespace EventLog
{
    class Program 
    { 

        static void Main(string[] args)
        {
            // Matching is exact and case-sensitive, so "/d" creates instead.
            if (args.Length > 0 && args[0] == "/D")
            {
                DeleteSource("Magnet.EntService", "Magnet");
                return;
            }

            // Otherwise, create the registry event log key and name.
            CreateSource("Magnet.EntService", "Magnet");
        }

        // Create the registry event log key and name.
        static void CreateSource(string strSource, string strLogName)
        {
            // The full System.Diagnostics prefix is needed because this namespace is also named
            // EventLog. CreateEventSource throws if the source already exists.
            if (!System.Diagnostics.EventLog.SourceExists(strSource))
            {
                System.Diagnostics.EventLog.CreateEventSource(strSource, strLogName);
            }
        }

        // Remove the registry event log key.
        static void DeleteSource(string strSource, string strLogName)
        {
            if (System.Diagnostics.EventLog.Exists(strLogName))
            {
                System.Diagnostics.EventLog.Delete(strLogName);
            }

            // Deleting the log also removes sources registered to it, so the source is checked
            // again; DeleteEventSource throws when the source is already gone.
            if (System.Diagnostics.EventLog.SourceExists(strSource))
            {
                System.Diagnostics.EventLog.DeleteEventSource(strSource);
            }
        }
    }
}
