/*
 * Writes timestamped lines to one log file per day. DirPath defaults to a Logs folder next to the
 * running application and can be replaced through the constructor or the public field. Log builds
 * the path DirPath\yyyyMMdd.log, creates the folder and file when missing, and writes lines of the
 * form "[yyyy-MM-dd HH:mm:ss:fff] : message". Both StringBuilder fields are reused on every call,
 * so concurrent calls on one instance share them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace DaldaVio
{
    public class LogWriter
    {
        public string DirPath = Application.StartupPath + "\\Logs";
        private StringBuilder currentTime;
        private StringBuilder filePath;

        public LogWriter()
        {
            this.setStringBuilder();
        }

        public LogWriter(string path)
        {
            this.DirPath = path;
            this.setStringBuilder();
        }

        public void setStringBuilder()
        {
            // The placeholder texts are cleared before every use, so they never reach the file.
            this.currentTime = new StringBuilder();
            this.currentTime.Append("CurrentTime");
            this.filePath = new StringBuilder();
            this.filePath.Append("FilePath");
        }

        private string GetDateTime()
        {
            DateTime now = DateTime.Now;
            // Replacing the builder's whole content with an empty string clears it. Milliseconds
            // are padded to three digits, so 45 ms gives "…:07:045".
            this.currentTime.Replace(this.currentTime.ToString(), string.Empty);
            this.currentTime.Append(now.ToString("yyyy-MM-dd HH:mm:ss")).Append(":").Append(now.Millisecond.ToString("000"));
            return this.currentTime.ToString();
        }

        public void Log(string str)
        {
            this.filePath.Replace(this.filePath.ToString(), string.Empty);
            // The name comes from today's date, so a new file begins after midnight.
            this.filePath.Append(this.DirPath).Append("\\").Append(DateTime.Today.ToString("yyyyMMdd")).Append(".log");

            string text;
            DirectoryInfo directoryInfo = new DirectoryInfo(this.DirPath);
            FileInfo fileInfo = new FileInfo(this.filePath.ToString());
            try
            {
                // Create the folder first, because StreamWriter and AppendText fail if it is
                // missing.
                if (!directoryInfo.Exists.Equals(true))
                {
                    Directory.CreateDirectory(this.DirPath);
                }
                if (!fileInfo.Exists.Equals(true))
                {
                    using (StreamWriter streamWriter = new StreamWriter(this.filePath.ToString()))
                    {
                        text = $"[{this.GetDateTime()}] : {str}";
                        streamWriter.WriteLine(text);
                        streamWriter.Close();
                        // Return here so a new file gets the line only once, not again through the
                        // append below.
                        return;
                    }
                }
                // AppendText adds to the existing file's end rather than overwriting it.
                using (StreamWriter streamWriter = File.AppendText(this.filePath.ToString()))
                {
                    text = $"[{this.GetDateTime()}] : {str}";
                    streamWriter.WriteLine(text);
                    streamWriter.Close();
                }
            }
            catch
            {
            }
        }
    }
}
