/*
 * Logging front end: most methods pass text to the Logger class as an info, warning or error entry
 * and report true. The exception methods flatten an exception and each inner exception into
 * message, stack trace and source lines before logging. LogError also shows that text in a message
 * box, while LogDetailError can rethrow instead.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace NorlaLin.PublicTools
{
    /// <summary>
    /// 日志记录工具类
    /// </summary>
    public class LogText
    {
        private static int m_intLogFileSetting = 1;//默认取程序的启动目录

        /// <summary>
        /// 日志路径标识码 0 当前目录 〉0  当前启动目录下
        /// </summary>
        public static int m_IntLogFileSetting
        {
            get { return m_intLogFileSetting; }
            set { m_intLogFileSetting = value; }
        }

        /// <summary>
        /// 将文本写入日志
        /// </summary>
        public bool Log2File(string strFileName, bool blnAllWaysNew, string strText, string strTime)
        {
            // Only the text reaches the logger, as an info entry; the other Log2File overloads
            // behave the same way through Log2FileInfo.
            Logger.Info(strText);
            return true;
        }

        /// <summary>
        /// 将文本写入日志
        /// </summary>
        public bool Log2File(string strFileName, string strText, string strTime)
        {
            return Log2FileInfo(strText);
        }

        /// <summary>
        /// 将文本写入日志
        /// </summary>
        public bool Log2File(string strFileName, bool blnAllWaysNew, string strText)
        {
            return Log2FileInfo(strText);
        }

        /// <summary>
        /// 将错误信息写入日志
        /// </summary>
        private bool Log2FileError(string strText)
        {
            Logger.Error(strText);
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

        public bool LogError(Exception objEx)
        {
            bool iResult = false;
            // Builds one block per exception: the outer exception's message, stack trace and
            // source, each followed by a newline. The loop then appends the same three lines for
            // each inner exception in nesting order until InnerException is null.
            string strErrorString = objEx.Message + Environment.NewLine +
                                    objEx.StackTrace + Environment.NewLine +
                                    objEx.Source + Environment.NewLine;
            Exception objInerEx = objEx.InnerException;
            while (objInerEx != null)
            {
                strErrorString += objInerEx.Message + Environment.NewLine +
                                    objInerEx.StackTrace + Environment.NewLine +
                                    objInerEx.Source + Environment.NewLine;
                objInerEx = objInerEx.InnerException;
            }
            iResult = Log2FileError(strErrorString);

            // The full text is also shown in a modal box, so this call blocks until the user
            // dismisses it; LogDetailError never shows the box.
            MessageBox.Show(strErrorString, "出现错误，已记录在Logerror.txt");


            return iResult;
        }

        /// <summary>
        /// 添加自定义的错误处理方法把错误机制统一起来
        /// </summary>
        /// <param name="objEx"></param>
        /// <param name="p_blnIsThrowException">记录后是否继续抛出异常</param>
        public bool LogDetailError(Exception objEx, bool p_blnIsThrowException)
        {
            bool iResult = false;
            string strErrorString = objEx.Message + Environment.NewLine +
                                    objEx.StackTrace + Environment.NewLine +
                                    objEx.Source + Environment.NewLine;

            Exception objInerEx = objEx.InnerException;
            while (objInerEx != null)
            {
                strErrorString += objInerEx.Message + Environment.NewLine +
                                    objInerEx.StackTrace + Environment.NewLine +
                                    objInerEx.Source + Environment.NewLine;
                objInerEx = objInerEx.InnerException;
            }
            iResult = Log2FileError(strErrorString);

            // throw objEx rethrows the same object after it is logged. In .NET Framework this
            // restarts its stack trace at this line, but the original trace is already in the
            // logged text.
            if (p_blnIsThrowException)
                throw objEx;

            return iResult;
        }

        /// <summary>
        /// Logs and shows the exception exactly as LogError(Exception) does.
        /// </summary>
        public bool LogError(Exception objEx, string strSQL)
        {
            bool iResult = false;
            string strErrorString = objEx.Message + Environment.NewLine +
                                    objEx.StackTrace + Environment.NewLine +
                                    objEx.Source + Environment.NewLine;
            Exception objInerEx = objEx.InnerException;
            while (objInerEx != null)
            {
                strErrorString += objInerEx.Message + Environment.NewLine +
                                    objInerEx.StackTrace + Environment.NewLine +
                                    objInerEx.Source + Environment.NewLine;
                objInerEx = objInerEx.InnerException;
            }
            iResult = Log2FileError(strErrorString);

            MessageBox.Show(strErrorString, "出现错误，已记录在Logerror.txt");

            return iResult;
        }
        /// <summary>
        /// Logs a plain message as an error without showing a message box.
        /// </summary>
        public bool LogError(string p_strMessage)
        {
            bool iResult = false;
            iResult = Log2FileError(p_strMessage);
            return iResult;
        }
        private void logthis(IOException e)
        {

            // CreateText overwrites logfile.txt in that folder, so each call keeps only the latest
            // message.
            StreamWriter writer = File.CreateText(this.m_strGetFilePath + "\\logfile.txt");

            writer.WriteLine(e.Message);

            writer.Close();
            writer.Dispose();
            writer = null;
        }

        /// <summary>
        /// Returns a code folder on drive D when the D root exists, and otherwise the same folder
        /// on drive E without checking that the E path exists.
        /// </summary>
        public string m_strGetFilePath
        {
            get
            {
                if (Directory.Exists("D:\\"))
                {
                    return "D:\\code";
                }
                else
                {
                    return "E:\\code";
                }
            }
        }
    }




}
