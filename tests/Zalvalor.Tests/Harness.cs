using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalvalor.Properties;

// The tests share the display, the settings and USB_HID_DIR.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalvalor.Tests
{
    /// <summary>
    /// Runs the program's main window as Program.Main does, against the simulated logger
    /// (stubs/bin/logger, built by test.sh) on a memory file of the test's own, pumps its messages
    /// and answers the message boxes and dialogs it opens, on whichever thread.
    /// </summary>
    class Harness : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "zalvalor-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnDialog;
        public FormManager Form;
        public string MemoryFile;
        Process logger;
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 20 };

        /// <summary>
        /// Starts a logger on the named example of stubs/logger with each "key = value" of
        /// changes put in place of its line, unless example is null.
        /// </summary>
        public Harness(string example = null, params string[] changes)
        {
            Settings.Default.language = "english";
            Settings.Default.autodownload_enabled = false;
            Settings.Default.proxy_enabled = false;
            Directory.CreateDirectory(Path.Combine(Folder, "hid"));
            Environment.SetEnvironmentVariable("USB_HID_DIR", Path.Combine(Folder, "hid"));
            watcher.Tick += Watch;
            watcher.Start();
            if (example == null) return;

            List<string> lines = File.ReadAllLines(Path.Combine(Root, "stubs", "logger", example + ".txt")).ToList();
            foreach (string change in changes)
            {
                int at = lines.FindIndex(l => l.StartsWith(change.Split('=')[0]));
                if (at < 0) lines.Add(change); else lines[at] = change;
            }
            MemoryFile = Path.Combine(Folder, "memory.txt");
            File.WriteAllLines(MemoryFile, lines);
            logger = Process.Start(new ProcessStartInfo(Path.Combine(Root, "stubs", "bin", "logger"), MemoryFile)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            logger.StandardOutput.ReadLine();
        }

        /// <summary>Opens the main window, after closing the one open before, as a restart would.</summary>
        public FormManager Open()
        {
            Close();
            Form = new FormManager();
            Form.Show();
            return Form;
        }

        /// <summary>The value of a "key = value" line of the logger's memory file.</summary>
        public string Memory(string key)
        {
            return File.ReadAllLines(MemoryFile).Where(l => l.StartsWith(key + " =")).Select(l => l.Substring(key.Length + 2).Trim()).FirstOrDefault();
        }

        public T Get<T>(string field)
        {
            return (T)Field(Form, field);
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        public void WaitFor(Func<bool> condition, bool pump = true)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > 30) throw new TimeoutException("condition not met; messages: " + string.Join(" | ", Messages));
                if (pump) Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits until the worker has read the logger and the window shows it.</summary>
        public void WaitForLogger()
        {
            string waiting = Get<Language>("language").please_connect;
            WaitFor(() => Get<Label>("serverResponses_lbl").Text != waiting);
        }

        void Watch(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Modal || !seen.Add(form)) continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(MessageText(form));
                    DialogResult answer = Answer;
                    form.BeginInvoke(new Action(() => form.DialogResult = answer));
                }
                else if (OnDialog != null)
                {
                    OnDialog(form);
                }
            }
        }

        /// <summary>
        /// Answers the message box that the worker thread shows, waiting for it without pumping this
        /// thread: Mono's text drawing (libgdiplus, pango) is not safe from two threads at once.
        /// </summary>
        public void AnswerWorkerMessage()
        {
            Form box = null;
            WaitFor(() =>
            {
                try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"); }
                catch (InvalidOperationException) { }
                return box != null && box.Visible;
            }, false);
            seen.Add(box);
            Messages.Add(MessageText(box));
            box.Invoke(new Action(() => box.DialogResult = Answer));
            // The worker clears the flag once the box has returned.
            WaitFor(() => !(bool)Field(Form, "WriteSettings"), false);
        }

        static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        void Close()
        {
            if (Form == null) return;
            // As WndProc does when the logger is removed; the worker then idles.
            ((UsbHandle)Field(Form, "usbHandle")).Disconnect();
            ((System.Windows.Forms.Timer)Field(Form, "deviceTimer")).Stop();
            Form.Dispose();
        }

        public void Dispose()
        {
            watcher.Stop();
            Close();
            if (logger != null) logger.Kill();
            Directory.Delete(Folder, true);
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}
