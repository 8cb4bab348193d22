/*
 * Writes each log message to the diagnostics trace listeners with a trailing newline, and appends
 * it as a line to SelvatroToCivil3dLog.txt in the temp folder. The exception overload builds one
 * multi-line text from the local date, time, stack trace, message and source, then passes it to
 * the string overload.
 */
using System;
using System.Diagnostics;

namespace AlnoTro
{
    public class Trace
    {
        public static void Message(string msg)
        {
            System.Diagnostics.Trace.Write(msg + "\n");

            string file_path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SelvatroToCivil3dLog.txt");
            // Append mode keeps earlier entries and creates the file if it is absent.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(file_path, true);
            sw.WriteLine(msg);
            sw.Close();
        }

        public static void Message(Exception e)
        {
            string message_time;
            message_time = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
            string full_message = ">Exception thrown, \nat time " + message_time +
             "\nStack trace : " + e.StackTrace + "\nMessage : " + e.Message + "\nSource : " +
             e.Source + "\n";
            Message(full_message);

        }
    }
}
