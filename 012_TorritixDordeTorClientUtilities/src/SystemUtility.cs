/*
 * Static helpers for an OS build check, a machine-wide single-instance mutex and a minimum
 * thread-pool worker limit; IsFirstInstance fills the static mutex fields that ReleaseMutex later
 * reads.
 */
using System.Threading;
using System;

namespace Torritix.DordeTor.Client.Utilities
{
    public class SystemUtility
    {
        //Min OS Builds that supports ProcessDiagnostic feature
        public enum OSVersion
        {
            TH2 = 10586,
            RS1 = 14393,
            RS2 = 15063,
            RS3 = 16299,
            RS4 = 17134,
            CB1 = 22000, //21H2 RTM
        }

        /// <summary>
        /// OS Build is 22000 or higher
        /// </summary>
        /// <param name="osVersion"></param>
        /// <returns></returns>
        public static bool IsWindows11orHigher(string osVersion)
        {
            string[] osVersionParts = osVersion.Split('.');
            // The third dot-separated part is the build: "10.0.22631" gives 22631 >= 22000, so
            // true; "10.0" has only two parts and gives false.
            if (osVersionParts.Length > 2 && System.Convert.ToInt16(osVersionParts[2]) >= System.Convert.ToInt16(OSVersion.CB1))
                return true;
            return false;
        }

        private static Mutex mutex;
        private static bool mutexOwned;

        public static bool IsFirstInstance(string appGuid)
        {
            var mutexName = String.Format(@"Global\{{{0}}}", appGuid);
            bool first;
            // initiallyOwned is true, but ownership is granted only when this call creates the
            // mutex, which first reports; the Global\ prefix shares the name across sessions.
            mutex = new Mutex(true, mutexName, out first);
            mutexOwned = first;
            return first;
        }

        public static void ReleaseMutex()
        {
            if (mutex != null && !mutex.SafeWaitHandle.IsClosed)
            {
                // Releasing a mutex this thread does not own throws, hence the ownership check.
                if (mutexOwned)
                    mutex.ReleaseMutex();
                mutex.Dispose();
            }
        }

        /// <summary>
        /// To reset the Max Threads count of Thread pool
        /// </summary>
        public static void SetMaxThreadsInThreadPool()
        {
            ThreadPool.GetMaxThreads(out var workerThreads, out var portThreads);

            if (workerThreads < 10)
            {
                ThreadPool.SetMaxThreads(10, portThreads);
            }
        }
    }
}
