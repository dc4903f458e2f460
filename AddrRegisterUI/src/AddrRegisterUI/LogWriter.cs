namespace AddrRegisterUI
{
    #region Using

    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// 日志记录插件
    /// </summary>
    public class LogWriter
    {
        /// <summary>
        /// 当前时间戳
        /// </summary>
        private StringBuilder currentTime;

        /// <summary>
        /// 文件路径
        /// </summary>
        private StringBuilder filePath;

        /// <summary>
        /// 日志文件的存储路径
        /// </summary>
        public string DirPath = Application.StartupPath + "\\Logs";

        /// <summary>
        /// Held around the append below; Log as a whole is synchronized, as one writer's shared
        /// currentTime and filePath builders are used by every thread that logs.
        /// </summary>
        private readonly object obj = new object();

        /// <summary>
        /// 初始化LOG对象
        /// </summary>
        public LogWriter()
        {
            this.setStringBuilder();
        }

        /// <summary>
        /// 使用指定的日志保存路径初始化LOG对象
        /// </summary>
        /// <param name="path">传入的路径</param>
        public LogWriter(string path)
        {
            // No separator is trimmed: the file name is appended after a backslash, so a path
            // ending in "\" gives a doubled separator.
            this.DirPath = path;
            this.setStringBuilder();
        }

        /// <summary>
        /// 给当前时间戳及日志文件开辟空间
        /// </summary>
        public void setStringBuilder()
        {
            // The placeholder text is never read; GetDateTime and Log empty each builder before
            // use.
            this.currentTime = new StringBuilder();
            this.currentTime.Append("CurrentTime");

            this.filePath = new StringBuilder();
            this.filePath.Append("FilePath");
        }

        /// <summary>
        /// 获取当前时间yyyy-MM-dd HH:mm:ss:SSS
        /// </summary>
        /// <returns>年月日时分秒</returns>
        private string GetDateTime()
        {
            DateTime dateTime = DateTime.Now;
            // Replacing the whole current text with empty clears the builder; on an empty builder
            // nothing changes.
            this.currentTime.Replace(this.currentTime.ToString(), string.Empty);
            // A time of 9:05:03.007 gives "2024-01-02 09:05:03:007", with a colon, not a dot,
            // before the milliseconds.
            this.currentTime.Append(dateTime.ToString("yyyy-MM-dd HH:mm:ss")).Append(":")
                .Append(dateTime.Millisecond.ToString("000"));
            return this.currentTime.ToString();
        }

        /// <summary>
        /// 日志记录是否生成目录文件，日志内容
        /// </summary>
        /// <param name="str">记录log日志内容</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Log(string str)
        {
            this.filePath.Replace(this.filePath.ToString(), string.Empty);
            // One file per calendar day, named from DateTime.Today, so 2 January 2024 writes to
            // DirPath\20240102.log.
            this.filePath.Append(this.DirPath).Append("\\").Append(DateTime.Today.ToString("yyyyMMdd")).Append(".log");

            string msg;
            // Both infos are taken before the try; a malformed DirPath can throw here, outside the
            // swallowed catch.
            DirectoryInfo dir = new DirectoryInfo(this.DirPath);
            FileInfo file = new FileInfo(this.filePath.ToString()); // 打log日志文件目录

            // 把内容写入log中，忽略异常
            try
            {
                // 判断记录日志，文件夹是否存在
                if (!dir.Exists.Equals(true))
                {
                    Directory.CreateDirectory(this.DirPath);
                }

                // 判断记录日志，文件是否存在
                if (!file.Exists.Equals(true))
                {
                    // Creates the file, or appends to it if another LogWriter made it after the
                    // Exists check.
                    using (StreamWriter mySwCreate = new StreamWriter(this.filePath.ToString(), true))
                    {
                        msg = string.Format("[{0}] : {1}", this.GetDateTime(), str);
                        mySwCreate.WriteLine(msg);
                        mySwCreate.Close();
                    }
                }
                else
                {
                    // 此为追加log日志，加锁
                    using (StreamWriter logWriter = File.AppendText(this.filePath.ToString()))
                    {
                        msg = string.Format("[{0}] : {1}", this.GetDateTime(), str);
                        lock (this.obj)
                        {
                            logWriter.WriteLine(msg);
                        }

                        logWriter.Close();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
