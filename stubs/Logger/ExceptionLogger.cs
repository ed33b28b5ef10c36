// Stand-in for the maker's logger, which can't be had: appends one time-stamped line per call to
// the log file it was given.
using System;
using System.IO;

namespace Logger
{
    public class ExceptionLogger
    {
        private readonly string m_strLogFilePath;
        private readonly object m_objLock = new object();

        public ExceptionLogger(string p_strLogFilePath)
        {
            m_strLogFilePath = p_strLogFilePath;
        }

        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            WriteLine(p_strClassName, p_strMethodName, p_objException.ToString());
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            WriteLine(p_strClassName, p_strMethodName, p_strMessage);
        }

        private void WriteLine(string p_strClassName, string p_strMethodName, string p_strText)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + p_strClassName + " " + p_strMethodName
                + " " + p_strText.Replace(Environment.NewLine, " ").Replace('\n', ' ') + Environment.NewLine;
            // Callers log from inside their own catch blocks, on the UI and the export thread, so
            // the lines are written one at a time and a log that can't be written throws nothing.
            lock (m_objLock)
            {
                try
                {
                    File.AppendAllText(m_strLogFilePath, line);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
