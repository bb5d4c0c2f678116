/*
 * Wraps the static Logger in instance methods that return a success flag. Every Log2File overload
 * ignores its file name, time and flag arguments and writes only the text at info level. The error
 * methods build a report from an exception and its chain of inner exceptions and log it at error
 * level. Depending on the method, they then show the report in a message box or rethrow. A
 * separate helper writes an IO error message to a file in a folder that depends on which drive
 * exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Config = System.Configuration.ConfigurationSettings;

namespace LibComputeTJB
{
    /// <summary>
    /// 日记管理
    /// </summary>
    public class LogText
    {
        #region 变量
        /// <summary>
        /// 日志记录方式
        /// </summary>
        public static int m_IntLogFileSetting
        {
            get { return m_intLogFileSetting; }
            set { m_intLogFileSetting = value; }
        }

        /// <summary>
        /// Static, so the setting is shared by all instances; it starts at 1.
        /// </summary>
        private static int m_intLogFileSetting = 1;

        #endregion

        #region 记录日志

        public bool Log2File(string strFileName, bool blnAllWaysNew, string strText, string strTime)
        {
            Logger.Info(strText);
            return true;
        }

        public bool Log2File(string strFileName, string strText, string strTime)
        {
            return Log2FileInfo(strText);
        }
        public bool Log2File(string strFileName, bool blnAllWaysNew, string strText)
        {
            return Log2FileInfo(strText);
        }

        private bool Log2FileError(string strText)
        {
            Logger.Error(strText);
            // Always returns true, even when Logger skips the message because its level is
            // disabled.
            return true;
        }

        private bool Log2FileInfo(string strText)
        {
            Logger.Info(strText);
            return true;
        }

        public bool Log2FileWarn(string strText)
        {
            Logger.Warn(strText);
            return true;
        }

        public bool Log2File(string strFileName, string strText)
        {
            return Log2FileInfo(strText);
        }

        /// <summary>
        /// 仅记录出错日志。
        /// </summary>
        /// <param name="objEx">异常类型</param>
        /// <returns>是否成功</returns>
        public bool LogError(Exception objEx)
        {
            bool tmpResult = false;
            Exception z = objEx;

            // The report gives message, stack trace and source for the exception, then the same
            // three for each inner exception from outermost to innermost.
            string strText = objEx.Message + Environment.NewLine + objEx.StackTrace + Environment.NewLine + objEx.Source + Environment.NewLine;

            while (z.InnerException != null)
            {
                strText = strText + z.InnerException.Message + Environment.NewLine + z.InnerException.StackTrace + Environment.NewLine + z.InnerException.Source + Environment.NewLine;
                z = z.InnerException;
            }

            tmpResult = Log2FileError(strText);
            // The box is modal and blocks the caller until it is closed.
            System.Windows.Forms.MessageBox.Show(strText, "出现错误，已记录在Logerror.txt");
            return tmpResult;
        }

        /// <summary>
        /// 仅记录出错日志。
        /// </summary>
        /// <param name="objEx">异常类型</param>
        /// <returns>是否成功</returns>
        public bool LogDetailError(Exception objEx,bool p_blnIsThrowException)
        {
            bool tmpResult = false;
            Exception z = objEx;

            string strText = objEx.Message + Environment.NewLine + objEx.StackTrace + Environment.NewLine + objEx.Source + Environment.NewLine;

            while (z.InnerException != null)
            {
                strText = strText + z.InnerException.Message + Environment.NewLine + z.InnerException.StackTrace + Environment.NewLine + z.InnerException.Source + Environment.NewLine;
                z = z.InnerException;
            }
            tmpResult = Log2FileError(strText);
            // When true, the same exception object is thrown again after logging, so the return
            // below is reached only when the flag is false.
            if(p_blnIsThrowException)
                throw objEx;
            return tmpResult;
           
        }


        /// <summary>
        /// 记录SQL语句错。
        /// </summary>
        /// <param name="objEx">异常类型</param>
        /// <returns>是否成功</returns>
        public bool LogError(Exception objEx, string strSQL)
        {
            bool tmpResult = false;
            Exception z = objEx;

            // Builds the same report as LogError(Exception).
            string strText = objEx.Message + Environment.NewLine + objEx.StackTrace + Environment.NewLine + objEx.Source + Environment.NewLine;

            while (z.InnerException != null)
            {
                strText = strText + z.InnerException.Message + Environment.NewLine + z.InnerException.StackTrace + Environment.NewLine + z.InnerException.Source + Environment.NewLine;
                z = z.InnerException;
            }

            tmpResult = Log2FileError(strText);
            System.Windows.Forms.MessageBox.Show(strText, "出现错误，已记录在Logerror.txt");
            return tmpResult;
        }

        /// <summary>
        /// 仅记录出错日志。
        /// </summary>
        /// <param name="p_strMessage">错误信息</param>
        /// <returns>是否成功</returns>
        public bool LogError(string p_strMessage)
        {
            bool tmpResult = false;

            // Logs the message as given and shows no box.
            tmpResult = Log2FileError(p_strMessage);

            return tmpResult;
        }

        #endregion

        #region 定义方法

        /// <summary>
        /// 记录下错误日志
        /// </summary>
        /// <param name="e"></param>
        private void logthis(IOException e)
        {
            // File.CreateText overwrites any existing logfile.txt, so only the latest message is
            // kept.
            StreamWriter sw = System.IO.File.CreateText(m_strGetFilePath + "\\logfile.txt");
            sw.WriteLine(e.Message);
            sw.Close();
            sw.Dispose();
            sw = null;

        }

        #endregion

        #region 属性
        /// <summary>
        /// 获取日志文件操作路径
        /// </summary>
        public string m_strGetFilePath
        {
            get
            {
                // Chooses a fixed code folder on drive D when the D root exists, and otherwise the
                // same folder on drive E. The folder itself is neither checked nor created.
                if (System.IO.Directory.Exists("D:\\"))
                {
                    return "D:\\code";
                }
                else
                {
                    return "E:\\code";
                }
            }
        }

        #endregion

    }
}
