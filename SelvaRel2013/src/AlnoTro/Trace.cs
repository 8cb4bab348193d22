/*
 * Writes log text to the .NET trace listeners and also appends it to SelvatroToCivil3dLog.txt in
 * the temp folder, opening and closing the file on each call. The Exception overload builds one
 * text from the time, stack trace, message and source, then passes it to the string overload.
 */
using System;

using System.Diagnostics;
using System.IO;

namespace AlnoTro
{
    public class Trace
    {
        public static void Message(String msg)
        {
            System.Diagnostics.Trace.Write(msg + "\n");

            String szLogFile = Path.Combine(Path.GetTempPath(), "SelvatroToCivil3dLog.txt");
            
            StreamWriter sw = new System.IO.StreamWriter(szLogFile, true);
            sw.WriteLine(msg);
            sw.Close();
        }

        public static void Message(Exception e)
        {
            String full_message;
            String szDateTime = System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString();
            
            full_message = @">Exception thrown, " +
                "\nat time " + szDateTime +
                "\nStack trace : " + e.StackTrace +
                "\nMessage : " + e.Message +
                "\nSource : " + e.Source + "\n";

            Message(full_message);
        }
    }
}
