/*
 * Keeps a static registry of folder watchers keyed by integer handles, so callers hold a plain
 * number instead of a watcher object. Starting a watch creates a FileSystemWatcher, records it
 * under a fresh handle and links it to the caller's callback, then forwards its Changed events.
 * The event handler maps the sending watcher back to its callback. Stopping removes both entries
 * before disabling and disposing the watcher. All shared state is read and written under one lock.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DllExport.Watcher
{

    public static class FileSystemWatcherWrapper
    {
        #region [ Fields ]

        /// <summary>
        /// Maps each handle to its watcher. Handles come from the counter, starting at 1.
        /// </summary>
        static readonly SortedDictionary<int, FileSystemWatcher> monitors = new SortedDictionary<int, FileSystemWatcher>();
        /// <summary>
        /// Reverse lookup so the shared event handler can find the callback from the sender alone.
        /// </summary>
        static readonly Dictionary<FileSystemWatcher, MonitorCallBack> callbacks = new Dictionary<FileSystemWatcher, MonitorCallBack>();
        static int lastMonitorHandle;
        // Guards the dictionaries and the handle counter, which change events read on pool threads.
        static readonly object syncRoot = new object();

        #endregion

        #region [ Methods ]

        public static int StartMonitorFolderClassic(String folderPath, MonitorCallBack callback)
        {
            lock (syncRoot)
            {
                int monitorHandle = ++lastMonitorHandle;
                // The constructor rejects an invalid or missing folder before anything is stored,
                // but the counter has already advanced, so that handle number is skipped.
                FileSystemWatcher watcher = new FileSystemWatcher(folderPath);
                monitors[monitorHandle] = watcher;
                callbacks[watcher] = callback;
                watcher.Changed += MonitorOnChanged;
                // Events are enabled last, and the handler must take the lock held here, so any
                // early event waits until the callback is registered.
                watcher.EnableRaisingEvents = true;
                return monitorHandle;
            }
        }

        public static void StopMonitorFolder(Int32 monitorHandle)
        {
            FileSystemWatcher watcher;
            lock (syncRoot)
            {
                // Unknown or already stopped handles are ignored.
                if (!monitors.TryGetValue(monitorHandle, out watcher))
                    return;
                monitors.Remove(monitorHandle);
                callbacks.Remove(watcher);
            }
            // Both entries are gone before teardown, so an event raised meanwhile finds no
            // callback and is dropped.
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }

        static void MonitorOnChanged(Object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            MonitorCallBack callback;
            lock (syncRoot)
            {
                if (!callbacks.TryGetValue(sender as FileSystemWatcher, out callback))
                    return;
            }
            // Runs after the lock is released, so a slow callback does not hold up other starts,
            // stops or events.
            callback(fileSystemEventArgs.ChangeType, fileSystemEventArgs.FullPath);
        }

        #endregion

    }

    public delegate void MonitorCallBack(WatcherChangeTypes changeType, string fullPath);

    public class MonitorEventArgs : EventArgs
    {
        #region [ Properties ]

        public int Handle { get; private set; }

        #endregion

        #region [ Constructors ]

        public MonitorEventArgs(int handle)
        {
            Handle = handle;
        }

        #endregion
    }

}
