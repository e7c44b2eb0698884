/*
 * Makes sure at most one of four related applications runs at a time, machine-wide, using named
 * mutexes. Acquire probes each known name by creating and immediately releasing its mutex. If any
 * name already exists, the caller is refused and, unless that name is its own, told which
 * application to close. On success, the caller's own mutex is created and held through the static
 * field.
 */
using System;
using System.Threading;
using System.Collections.Specialized;

namespace Zalvalor
{
    class MutualExclusion
    {
        /// <summary>
        /// Keys become mutex names and values are the names shown in the message box; enumerating
        /// the collection yields the keys.
        /// </summary>
        private static NameValueCollection guid = new NameValueCollection {
        { "admin", "IPlug Admin" },
        { "agent", "Dataflow Agent" },
        { "connector", "IPlug Connector" },
        { "manager", "IPlug Manager" }
    };
        public static Mutex mutex;
        public static bool Acquire(string appName)
        {
            bool armed = true;
            string conflicting_application = "";
            try
            {
                foreach (string app in guid)
                {
                    bool createdNew = true;
                    string mutexId = MutexId(app);
                    mutex = new Mutex(true, mutexId, out createdNew);
                    // False means another process already owns this name. If that name is appName
                    // itself, no message is shown, since the conflict is with another copy of the
                    // same application.
                    if (createdNew == false)
                    {
                        armed = false;
                        conflicting_application = app;
                        mutex.Close();
                        break;
                    }
                    // As we don't want to keep the mutex name unavilable, if this application can't be only one, 
                    // we liberate the name also.
                    mutex.ReleaseMutex();
                    mutex.Close();
                    
                }
                if(armed == true)
                { 
                    // Kept in the static field so the mutex stays referenced and owned while the
                    // process runs.
                    mutex = new Mutex(true, MutexId(appName));
                } else {
                    if (appName != conflicting_application)
                    {
                        System.Windows.Forms.MessageBox.Show("Please close " + guid[conflicting_application] + " if you want to open this application", guid[appName]);
                    }
                }
            }
            catch (AbandonedMutexException ex)
            {
                Console.WriteLine(ex.Message);
            }
            return armed;
        }

        static string MutexId(string appId)
        {
            // The Global\ prefix makes the name visible across all sessions on the machine, not
            // only the current one.
            return "Global\\" + appId; 
        }

    }
}
