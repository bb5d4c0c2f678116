using System;
using log4net;

namespace LibComputeTJB
{
    public class Logger
    {
        /// <summary>
        /// All calls share this one named log4net logger; its appenders come from the log4net
        /// configuration.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("NorlaLin Logger");

        public Logger()
        {
        }


        public static void Info(object message)
        {
            // Messages are written only when the level is enabled, whether or not a debugger is
            // attached.
            if (log.IsInfoEnabled)
                log.Info(message);
        }

        /// <summary>
        /// Logs a message and exception with the INFO log level using the default logger.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public static void Info(object message, Exception exception)
        {
            if (log.IsInfoEnabled)
                log.Info(message, exception);
        }

        /// <summary>
        /// Logs a message with the WARN log level using the default logger.
        /// </summary>
        /// <param name="message"></param>
        public static void Warn(object message)
        {
            if (log.IsWarnEnabled)
                log.Warn(message);
        }

        /// <summary>
        /// Logs a message and exception with the WARN log level using the default logger.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public static void Warn(object message, Exception exception)
        {
            if (log.IsWarnEnabled)
                log.Warn(message, exception);
        }

        /// <summary>
        /// Logs a message with the ERROR log level using the default logger.
        /// </summary>
        /// <param name="message"></param>
        public static void Error(object message)
        {
            if (log.IsErrorEnabled)
                log.Error(message);
        }

        /// <summary>
        /// Logs a message and exception with the ERROR log level using the default logger.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public static void Error(object message, Exception exception)
        {
            if (log.IsErrorEnabled)
                log.Error(message, exception);
        }
    }
}
