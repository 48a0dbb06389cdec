/*
 * Appends lines to a log text file under the site root and reads the whole file back. Both methods
 * resolve the path through HttpContext.Current, which is null outside a request.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Web;

namespace BLWelbefen.classes
{
    public class LogInfo
    {
        public void WriteLog(string inputStr)
        {
            string fileName = HttpContext.Current.Server.MapPath("/Logs/LogInfo.txt");
            // On the first write, the file is created with two header lines before the entry is
            // added.
            if (!File.Exists(fileName))
            {
                string[] writeText = { "Hello", "Welcome to Upload Log Info" };
                File.WriteAllLines(fileName, writeText);
            }

            string toWriteData = inputStr + Environment.NewLine;


            File.AppendAllText(fileName, toWriteData);
        }

        public string ReadLog()
        {
            string fileName = HttpContext.Current.Server.MapPath("/Logs/LogInfo.txt");

            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string[] readText = File.ReadAllLines(fileName);
                StringBuilder sb = new StringBuilder();

                // Rebuilds the text line by line, so every line, including the last, ends with
                // Environment.NewLine.
                foreach (string s in readText)
                {
                    sb.Append(s);
                    sb.AppendLine();
                }
                
                return sb.ToString();
            }
            // A missing file gives an empty string rather than null.
            return string.Empty;
        }
    }
}
