/*
 * Appends a timestamped line to error.log in the per-user folder, then the exception text on the
 * next line. The line names the failing place and, when one is given, a note. Any failure while
 * logging is swallowed, so calling this never throws.
 */
using System;
using System.IO;
using System.Text;

namespace CSharpShareCode
{
    /// <summary>
    /// Appends dated error entries to error.log in the per-user folder; never throws.
    /// </summary>
    public static class FileLogController
    {
        public static void WriteToErrLog(string where, Exception ex)
        {
            WriteToErrLog(where, ex, "");
        }

        public static void WriteToErrLog(string where, Exception ex, string note)
        {
            try
            {
                string logPath = Path.Combine(Go9.GetAppDataGoing32Dir(), "error.log");
                // The second argument, true, appends to the file and creates it when absent.
                using (StreamWriter writer = new StreamWriter(logPath, true, Encoding.UTF8))
                {
                    // The note is bracketed after the place only when it is non-empty; the
                    // two-argument overload passes an empty note.
                    writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + where + (note == "" ? "" : " (" + note + ")"));
                    writer.WriteLine(ex == null ? "" : ex.ToString());
                }
            }
            catch
            {
            }
        }
    }
}
