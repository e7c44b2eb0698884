/*
 * Posts one device's pending data as a form to the upload URL from application settings. The form
 * carries the device id, a fixed session value and the device output encrypted by StringCipher.
 * The reply body is parsed as the web application's address, which OpenApp offers to open. AppUri
 * stays null until an Upload succeeds, so OpenApp depends on that order. Failures are stored in
 * error instead of being thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Principal;
using System.Resources;
using DORDENIX;
using System.Dynamic;
using System.Net;
using System.Diagnostics;
using System.Collections.Specialized;

namespace Zalvalor
{
    class Uploader
    {
        private string UploadURL = Zalvalor.Properties.Settings.Default.upload_url;
        NameValueCollection data = new NameValueCollection();
        Device device;
        Uri appUri;
        public string error;

        public Uploader (Device device)
        {
            // The id is read once here and reused for every later upload from this instance.
            data["DeviceID"] = device.DeviceId.ToString();
            this.device = device;
        }

        public Uri AppUri
        {
            get
            {
                return appUri;
            }
        }

        public Boolean Upload (WebClient webClient)
        {
            data["DataLoggerSession"] = "PendingData";
            string output = device.OutputForUpload();
            data["RawData"] = StringCipher.Encrypt(output, "PASSPHRASE_PLACEHOLDER");
            try
            {
                webClient.Headers.Add("user-agent", "iPlug");
                // Sends the collection as a form-encoded POST. HTTP or network errors throw and
                // are caught below.
                byte[] response = webClient.UploadValues(UploadURL, "POST", data);
                string result = System.Text.Encoding.Default.GetString(response);
                // A reply that is not a valid absolute URI throws here, which also makes Upload
                // return false.
                appUri = FormatHttpResponse(response).toUri();
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        public void OpenApp ()
        {
            DialogResult answer = MessageBox.Show("Do you want to open the web application?", "Upload complete", MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
            {
                // Passes the address to the system's default handler, usually a browser.
                Process.Start(AppUri.AbsoluteUri);
            }
        }

        private string FormatHttpResponse (byte[] response)
        {
            return System.Text.Encoding.UTF8.GetString(response);
        }

        public String Error
        {
            get
            {
                return error;
            }
        }

        }
}
