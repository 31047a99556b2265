/*
 * Each test gets its own random temp folder, created in the constructor and deleted recursively in
 * Dispose. The first test drives FileSystemWatcherWrapper through its integer handles: it starts a
 * watch, sees a change, stops it, checks that nothing more arrives and that stopping twice or with
 * -1 doesn't throw. The others open a small shell script through FileWatch, append to it and
 * expect Changed and then Exited when the script ends. Those events are raised either directly or
 * through a counting ISynchronizeInvoke. Every wait has a timeout, so a missing event fails the
 * test instead of hanging it.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DllExport.Watcher;
using Xunit;

namespace DllExport.Tests
{
    public class WatcherTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WatcherTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FolderWatchReportsChangesUntilStopped()
        {
            string file = Path.Combine(folder, "a.txt");
            File.WriteAllText(file, "one");
            var changes = new BlockingCollection<Tuple<WatcherChangeTypes, string>>();
            // The callback may run on the watcher's thread, so changes go into a
            // BlockingCollection that the test thread can wait on.
            int handle = FileSystemWatcherWrapper.StartMonitorFolderClassic(folder, (type, path) => changes.Add(Tuple.Create(type, path)));

            File.AppendAllText(file, "two");
            Tuple<WatcherChangeTypes, string> change;
            Assert.True(changes.TryTake(out change, 5000));
            Assert.Equal(WatcherChangeTypes.Changed, change.Item1);
            Assert.Equal(file, change.Item2);

            FileSystemWatcherWrapper.StopMonitorFolder(handle);
            // Events already queued or still arriving when the watch stopped are drained first, so
            // the next check only sees events caused by the later append.
            Thread.Sleep(500);
            while (changes.TryTake(out change)) { }
            File.AppendAllText(file, "three");
            // After the stop, a further append must produce nothing for 1.5 seconds.
            Assert.False(changes.TryTake(out change, 1500));

            int second = FileSystemWatcherWrapper.StartMonitorFolderClassic(folder, (type, path) => { });
            // A new watch must get a non-zero handle that differs from the one just stopped.
            Assert.NotEqual(0, second);
            Assert.NotEqual(handle, second);
            FileSystemWatcherWrapper.StopMonitorFolder(second);
            // The test passes only if stopping an already stopped handle, and an unknown one such
            // as -1, throws nothing.
            FileSystemWatcherWrapper.StopMonitorFolder(second);
            FileSystemWatcherWrapper.StopMonitorFolder(-1);
        }

        string MakeDocument()
        {
            // Mono starts a file only when it is executable, so the document is a script that
            // stays open a moment, as an application holding it would.
            string path = Path.Combine(folder, "doc.sh");
            // exec replaces the shell with sleep in the same process, so the started process ends
            // after about two seconds, and that end is what raises Exited.
            File.WriteAllText(path, "#!/bin/sh\nexec sleep 2\n");
            // WaitForExit makes sure the file is executable before the watch tries to start it.
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        void AssertWatched(FileWatch watch, Action open)
        {
            var changed = new ManualResetEventSlim();
            var exited = new ManualResetEventSlim();
            watch.Changed += (sender, e) => changed.Set();
            watch.Exited += (sender, e) => exited.Set();

            open();
            // IsOpened must already be true when the open call returns, not only once an event
            // arrives.
            Assert.True(watch.IsOpened);
            Thread.Sleep(500); // the file can't be written while the system still starts it
            File.AppendAllText(watch.Path, "# saved\n");
            Assert.True(changed.Wait(5000));
            Assert.True(watch.IsDirty);
            Assert.True(watch.HasChanged);
            // Ten seconds leaves plenty of room for the two-second sleep to finish and the exit to
            // be reported.
            Assert.True(exited.Wait(10000));
            Assert.False(watch.IsOpened);
        }

        [Fact]
        public void DocumentWatchReportsChangeAndExit()
        {
            using (var watch = new FileWatch(MakeDocument()))
                AssertWatched(watch, watch.OpenAndWatch);
        }

        [Fact]
        public void DocumentWatchMarshalsEventsThroughTheCallersObject()
        {
            var synchronizer = new CountingSynchronizer();
            using (var watch = new FileWatch(MakeDocument()))
                AssertWatched(watch, () => watch.OpenAndWatchOld(synchronizer));
            // At least two calls means both Changed and Exited went through the caller's object.
            Assert.True(synchronizer.Calls >= 2);
        }

        [Fact]
        public void DocumentWatchCanBeStoppedFromItsChangedHandler()
        {
            var synchronizer = new CountingSynchronizer();
            var changed = new ManualResetEventSlim();
            using (var watch = new FileWatch(MakeDocument()))
            {
                // Stop runs inside the Changed handler, so inside the synchronizer's Invoke; an
                // exception thrown there would be caught and kept in Error.
                watch.Changed += (sender, e) => { watch.Stop(); changed.Set(); };
                watch.OpenAndWatchOld(synchronizer);
                Thread.Sleep(500);
                File.AppendAllText(watch.Path, "# saved\n");
                Assert.True(changed.Wait(5000));
                // A short pause lets anything that still runs after the handler returns finish
                // before Error and IsOpened are checked.
                Thread.Sleep(200);
                Assert.Null(synchronizer.Error);
                Assert.False(watch.IsOpened);
            }
        }

        [Fact]
        public void DocumentInAMissingFolderThrows()
        {
            using (var watch = new FileWatch(Path.Combine(folder, "missing", "doc.sh")))
            {
                // ThrowsAny accepts any exception type, so the test only requires that opening a
                // file in a folder that doesn't exist fails and leaves the watch closed.
                Assert.ThrowsAny<Exception>(() => watch.OpenAndWatch());
                Assert.False(watch.IsOpened);
            }
        }

        class CountingSynchronizer : ISynchronizeInvoke
        {
            int calls;

            public int Calls { get { return calls; } }

            public Exception Error { get; private set; }

            /// <summary>
            /// Always reporting true means a caller that checks this is always told to go through
            /// Invoke or BeginInvoke.
            /// </summary>
            public bool InvokeRequired { get { return true; } }

            public IAsyncResult BeginInvoke(Delegate method, object[] args)
            {
                // BeginInvoke runs the delegate at once on the calling thread and wraps its result
                // in an already completed task, which EndInvoke unwraps.
                return Task.FromResult(Invoke(method, args));
            }

            public object EndInvoke(IAsyncResult result)
            {
                return ((Task<object>)result).Result;
            }

            public object Invoke(Delegate method, object[] args)
            {
                // Calls are counted before running the delegate, so a call that throws is counted
                // too.
                Interlocked.Increment(ref calls);
                try
                {
                    return method.DynamicInvoke(args);
                }
                catch (TargetInvocationException e)
                {
                    // DynamicInvoke wraps a handler's exception in TargetInvocationException.
                    // Keeping the inner exception lets a test see it instead of it escaping into
                    // the watcher's thread.
                    Error = e.InnerException;
                    return null;
                }
            }
        }
    }
}
