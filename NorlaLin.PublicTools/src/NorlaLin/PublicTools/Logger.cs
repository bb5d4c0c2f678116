using System;
using log4net;

namespace NorlaLin.PublicTools
{
    /// <summary>
    /// Static wrapper over one named log4net logger; each method checks the level first so disabled
    /// levels skip the call.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// All output goes to the logger named "NorlaLin Logger", so the log4net configuration
        /// must define appenders for that name or for the root.
        /// </summary>
        private static ILog log = LogManager.GetLogger("NorlaLin Logger");
        /// <summary>
        /// Logger构造函数
        /// 留作以后扩展用
        /// </summary>
        public Logger()
        {

        }
        /// <summary>
        /// 记录Info级别的日志，只输出message
        /// </summary>
        /// <param name="message">消息内容</param>
        public static void Info(object message)
        {
            //判断此日志是否需要输出，有配置文件中限定
            if (log.IsInfoEnabled)
            {
                log.Info(message);
            }

        }
        /// <summary>
        /// 记录Info级别的日志，输出message和系统异常信息
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="exception">异常信息</param>
        public static void Info(object message, Exception exception)
        {
            if (log.IsInfoEnabled)
            {
                log.Info(message, exception);
            }
        }
        /// <summary>
        /// 记录Warn级别的日志，只输出message
        /// </summary>
        /// <param name="message">消息内容</param>
        public static void Warn(object message)
        {
            if (log.IsWarnEnabled)
            {
                log.Warn(message);
            }
        }
        /// <summary>
        /// 记录Warn级别的日志，输出message和系统异常信息
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="exception">异常信息</param>
        public static void Warn(object message, Exception exception)
        {
            if (log.IsWarnEnabled)
            {
                log.Warn(message, exception);
            }
        }
        /// <summary>
        /// 记录Error级别的日志，只输出message
        /// </summary>
        /// <param name="message">消息内容</param>
        public static void Error(object message)
        {
            if (log.IsErrorEnabled)
            {
                log.Error(message);
            }
        }
        /// <summary>
        /// 记录Error级别的日志，输出message和系统异常信息
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="exception">异常信息</param>
        public static void Error(object message, Exception exception)
        {
            if (log.IsErrorEnabled)
            {
                log.Error(message, exception);
            }
        }
    }
}
