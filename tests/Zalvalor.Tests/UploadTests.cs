/*
 * Tests the upload of readings to a local UploadServer, with and without a proxy. Upload sets
 * Answer to No, so the prompt to open the web application is recorded in Messages but declined. It
 * then invokes the temperature button's handler once the logger is read and waits for the first
 * message box. The upload URL points at a port taken from Harness.FreePort; with no server started
 * on it, the error path is taken.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zalvalor.Properties;

namespace Zalvalor.Tests
{
    public class UploadTests
    {
        static void Upload(Harness run)
        {
            // Set before Open because Harness's watcher answers each message box with the value
            // Answer holds at the moment the box appears.
            run.Answer = DialogResult.No;
            run.Open();
            run.WaitForLogger();
            Harness.Click(run.Form, "GetTemp_btn_Click");
            run.WaitFor(() => run.Messages.Count > 0);
        }

        [Fact]
        public void UploadPostsTheReadingsAndOffersTheWebAppsAddress()
        {
            using (Harness run = new Harness("stopped"))
            {
                int port = Harness.FreePort();
                UploadServer server = new UploadServer(port);
                Settings.Default["upload_url"] = "http://127.0.0.1:" + port + "/";

                Upload(run);

                Assert.Equal(new[] { "Do you want to open the web application?" }, run.Messages);
                Uri address = run.Get<Uploader>("uploader").AppUri;
                // The text served at AppUri must equal the device's upload output for this to
                // pass, which ties what the server received to the readings read from the logger.
                Assert.Equal(run.Get<Device>("DataLogger").OutputForUpload(), new WebClient().DownloadString(address));
                server.Stop();
            }
        }

        [Fact]
        public void UploadWithNoServerShowsTheError()
        {
            using (Harness run = new Harness("stopped"))
            {
                // FreePort stops its listener before returning, so nothing listens on this port.
                // The upload fails, and the uploader's error is the only message.
                Settings.Default["upload_url"] = "http://127.0.0.1:" + Harness.FreePort() + "/";

                Upload(run);

                Assert.Equal(new[] { run.Get<Uploader>("uploader").Error }, run.Messages);
                Assert.NotNull(run.Get<Uploader>("uploader").Error);
            }
        }

        [Fact]
        public void ProxySettingsAreSavedAndTheUploadGoesThroughTheProxy()
        {
            using (Harness run = new Harness("stopped"))
            {
                int port = Harness.FreePort(), proxyPort = Harness.FreePort();
                string log = Path.Combine(run.Folder, "proxy.log"), config = Path.Combine(run.Folder, "proxy.conf");
                // The proxy gets its own free port, requires basic authentication and logs each
                // connection to a file in the test folder.
                File.WriteAllText(config, "Port " + proxyPort + "\nListen 127.0.0.1\nTimeout 30\nLogFile \"" + log + "\"\nLogLevel Connect\nBasicAuth ann secret\n");
                Process proxy = Process.Start(new ProcessStartInfo("tinyproxy", "-d -c " + config) { UseShellExecute = false });
                Settings.Default.proxy_host = "";

                FormManager form = run.Open();
                // Cancel must leave proxy_enabled off and OK must turn it on; the assertion inside
                // the loop checks this after each pass.
                foreach (string button in new[] { "Cancel", "OK" })
                {
                    run.OnDialog = dialog =>
                    {
                        ((CheckBox)dialog.Controls["enabled_chk"]).Checked = true;
                        dialog.Controls["host_txtbx"].Text = "127.0.0.1";
                        ((NumericUpDown)dialog.Controls["port_nud"]).Value = proxyPort;
                        dialog.Controls["user_txtbx"].Text = "ann";
                        dialog.Controls["pwd_txtbx"].Text = "secret";
                        dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                    };
                    Harness.Click(form, "proxySettingsToolStripMenuItem1_Click");
                    Assert.Equal(button == "OK", Settings.Default.proxy_enabled);
                }
                Settings.Default.Reload();
                Assert.True(Settings.Default.proxy_enabled);
                Assert.Equal("127.0.0.1", Settings.Default.proxy_host);
                Assert.Equal(proxyPort, Settings.Default.proxy_port);
                Assert.Equal("ann", Settings.Default.proxy_user);
                Assert.Equal("secret", Settings.Default.proxy_pwd);
                // Mono sends nothing for 127.0.0.1 through a proxy; 0.0.0.0 reaches the server too.
                UploadServer server = new UploadServer(port);
                Settings.Default["upload_url"] = "http://0.0.0.0:" + port + "/";

                run.Answer = DialogResult.No;
                // The window was opened by this test rather than by Upload, so it waits for the
                // logger here before invoking the handler.
                run.WaitForLogger();
                Harness.Click(form, "GetTemp_btn_Click");
                run.WaitFor(() => run.Messages.Count > 0);
                // The pause gives the proxy time to write its log line before the log file is
                // read.
                Thread.Sleep(500);

                Assert.Equal(new[] { "Do you want to open the web application?" }, run.Messages);
                // The proxy's log holds the absolute request line, which shows that the upload
                // went through the proxy.
                Assert.Contains("POST http://0.0.0.0:" + port + "/", File.ReadAllText(log));
                proxy.Kill();
                server.Stop();
            }
        }
    }
}
