// Replacement for the outside audio library: in-memory log pushing its items to display devices.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ATL.Logging
{
    public interface ILogDevice
    {
        void DoLog(Log.LogItem anItem);
    }

    public class Log
    {
        public const int LV_DEBUG = 8;
        public const int LV_INFO = 4;
        public const int LV_WARNING = 2;
        public const int LV_ERROR = 1;

        public class LogItem
        {
            public DateTime When;
            public int Level;
            public string Message;
        }

        private readonly object locker = new object();
        private ArrayList items = new ArrayList();
        private List<ILogDevice> devices = new List<ILogDevice>();
        private Queue<LogItem> queue = new Queue<LogItem>();
        // Async: items wait in the queue until FlushQueue
        private bool async;

        public void Info(string msg) { Write(LV_INFO, msg); }
        public void Warning(string msg) { Write(LV_WARNING, msg); }
        public void Error(string msg) { Write(LV_ERROR, msg); }

        internal void Write(int level, string msg)
        {
            LogItem item = new LogItem();
            item.When = DateTime.Now;
            item.Level = level;
            item.Message = msg;
            lock (locker)
            {
                items.Add(item);
                if (async)
                {
                    queue.Enqueue(item);
                    return;
                }
            }
            foreach (ILogDevice device in devices) device.DoLog(item);
        }

        public void Register(ILogDevice device)
        {
            devices.Add(device);
        }

        public ArrayList GetAllItems()
        {
            lock (locker) return new ArrayList(items);
        }

        public void ClearAll()
        {
            lock (locker)
            {
                items.Clear();
                queue.Clear();
            }
        }

        public void SwitchAsync()
        {
            lock (locker) async = true;
        }

        public void SwitchSync()
        {
            lock (locker) async = false;
            FlushQueue();
        }

        public void FlushQueue()
        {
            LogItem[] pending;
            lock (locker)
            {
                pending = queue.ToArray();
                queue.Clear();
            }
            foreach (LogItem item in pending)
                foreach (ILogDevice device in devices) device.DoLog(item);
        }
    }

    public class LogDelegator
    {
        public delegate void LogWriteDelegate(int level, string msg);

        private static Log theLog;

        /// <summary>
        /// Binds the log that GetLogDelegate writes to
        /// </summary>
        public static void SetLog(Log log)
        {
            theLog = log;
        }

        public static LogWriteDelegate GetLogDelegate()
        {
            return write;
        }

        private static void write(int level, string msg)
        {
            if (theLog != null) theLog.Write(level, msg);
        }
    }
}
