/*
 * Opens one file through Process.Start and watches that single file for writes and renames while
 * the launched process runs. The path is made absolute once at construction, and every event is
 * matched against it. Either open method creates the watcher, wires the Changed and Renamed
 * filters, then starts the process and hooks its exit; any failure runs Stop before rethrowing. A
 * matching change sets the flags and raises Changed with the watcher paused. Process exit clears
 * IsOpened and raises Exited. Stop and Dispose release the process handle and the watcher.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace DllExport.Watcher
{
    public sealed class FileWatch : IDisposable
    {
        #region 속성


        public string Path { get; private set; }

        /// <summary>
        /// Only OnChanged sets IsDirty to true, and the public setter lets a consumer clear it
        /// after saving. HasChanged stays true once set.
        /// </summary>
        public bool IsDirty { get; set; }
        public bool HasChanged { get; private set; }

        public bool IsOpened
        {
            get
            {
                // False if the file was never opened or was stopped. Otherwise it polls the
                // process and caches false once it has exited.
                if (!isOpened || process == null)
                    return false;
                isOpened = !process.HasExited;
                return isOpened;
            }
            private set { isOpened = value; }
        }

        #endregion

        #region 필드

        Process process;
        FileSystemWatcher watcher;
        bool isOpened;


        #endregion

        #region 이벤트

        public event EventHandler<EventArgs> Changed;
        public event EventHandler<EventArgs> Exited;

        #endregion

        #region 생성자

        public FileWatch(string path)
        {
            // A relative path resolves against the current directory now, so "doc.txt" under
            // C:\work becomes C:\work\doc.txt for all later comparisons.
            Path = System.IO.Path.GetFullPath(path);
        }

        #endregion

        #region 메서드

        public void OpenAndWatchOld(ISynchronizeInvoke synchronizingObject)
        {
            try
            {
                // Watches the containing folder, filtered to the file's name. FileName catches
                // saves that replace the file by rename, and LastWrite catches in-place writes.
                watcher = new FileSystemWatcher(
                    System.IO.Path.GetDirectoryName(Path),
                    System.IO.Path.GetFileName(Path))
                              {
                                  NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite,
                                  SynchronizingObject = synchronizingObject,
                                  EnableRaisingEvents = true
                              };
                watcher.Changed += (sender, e) =>
                                       {
                                           if (!Path.Equals(e.FullPath, StringComparison.OrdinalIgnoreCase))
                                               return;
                                           OnChanged();
                                       };
                // Renamed reports the new name, so renaming onto the watched path counts as a
                // change, while renaming it away does not.
                watcher.Renamed += (sender, e) =>
                                       {
                                           if (!Path.Equals(e.FullPath, StringComparison.OrdinalIgnoreCase))
                                               return;
                                           OnChanged();
                                       };
                process = Process.Start(Path);
                // Null means no new process was started. The watcher keeps running, but IsOpened
                // stays false and Exited never fires.
                if (process == null)
                    return;
                IsOpened = true;
                // Process exit and watcher events are marshalled onto the synchronizing object's
                // thread.
                process.SynchronizingObject = synchronizingObject;
                process.EnableRaisingEvents = true;
                process.Exited += (sender, e) => OnExited();
            }
            catch
            {
                // Releases whatever was created before the failure, then rethrows.
                Stop();
                throw;
            }
        }
        /// <summary>
        /// Same as OpenAndWatchOld but without marshalling, so events arrive on thread-pool
        /// threads.
        /// </summary>
        public void OpenAndWatch()
        {
            try
            {
                watcher = new FileSystemWatcher(
                    System.IO.Path.GetDirectoryName(Path),
                    System.IO.Path.GetFileName(Path))
                {
                  NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite,
                  EnableRaisingEvents = true
                };
                watcher.Changed += (sender, e) =>
                {
                    if (!Path.Equals(e.FullPath, StringComparison.OrdinalIgnoreCase))
                        return;
                    OnChanged();
                };
                watcher.Renamed += (sender, e) =>
                {
                    if (!Path.Equals(e.FullPath, StringComparison.OrdinalIgnoreCase))
                        return;
                    OnChanged();
                };
                process = Process.Start(Path);
                if (process == null)
                    return;
                IsOpened = true;
                process.EnableRaisingEvents = true;
                process.Exited += (sender, e) => OnExited();
                
            }
            catch
            {
                Stop();
                throw;
            }
        }

        public void Stop()
        {
            if (process != null)
            {
                // Disposing releases the process handle only. The launched program keeps running.
                process.Dispose();
                process = null;
            }
            if (watcher != null)
            {
                watcher.Dispose();
                watcher = null;
            }
            IsOpened = false;
        }

        void OnChanged()
        {
            // Pausing the watcher drops events raised while handlers run, including repeated
            // notifications from one save.
            watcher.EnableRaisingEvents = false;
            try
            {
                HasChanged = true;
                IsDirty = true;
                var handler = Changed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            finally
            {
                // A handler may have stopped the watch, which leaves no watcher to resume.
                if (watcher != null)
                    watcher.EnableRaisingEvents = true;
            }
        }

        void OnExited()
        {
            IsOpened = false;

            var handler = Exited;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region IDisposable 멤버

        /// <summary>
        /// Same as Stop, so calling it repeatedly is harmless.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        #endregion
    }
}
