using System.Collections.Generic;
using AKT3.Classes.SimpleLogger.Logging.Handlers;

namespace AKT3.Classes.SimpleLogger
{
    public static class Logger
    {
        public enum Level
        {
            Error,
            REPORT
        }

        public static void Log(Level level, string message)
        {
            System.Diagnostics.Trace.WriteLine(level + ": " + message);
            foreach (ILoggerHandler h in LoggerHandlerManager.Handlers.ToArray())
                h.Publish(level, message);
        }

        /// <summary>Odbiorcy komunikatów.</summary>
        public static class LoggerHandlerManager
        {
            internal static readonly List<ILoggerHandler> Handlers = new List<ILoggerHandler>();

            public static void AddHandler(ILoggerHandler handler)
            {
                Handlers.Add(handler);
            }

            public static void RemoveHandler(ILoggerHandler handler)
            {
                Handlers.Remove(handler);
            }
        }
    }
}

namespace AKT3.Classes.SimpleLogger.Logging.Handlers
{
    public interface ILoggerHandler
    {
        void Publish(Logger.Level level, string message);
    }

    /// <summary>Dopisuje każdy komunikat jako nową linię do wskazanej właściwości kontrolki.</summary>
    public class ControlLoggerHandler : ILoggerHandler
    {
        readonly System.Windows.Forms.Control control;
        readonly string propertyName;

        public ControlLoggerHandler(System.Windows.Forms.Control control, string propertyName)
        {
            this.control = control;
            this.propertyName = propertyName;
        }

        public void Publish(Logger.Level level, string message)
        {
            var p = control.GetType().GetProperty(propertyName);
            System.Action dopisz = () => p.SetValue(control, p.GetValue(control) + message + "\r\n");
            if (control.InvokeRequired)
                control.Invoke(dopisz);
            else
                dopisz();
        }
    }
}
