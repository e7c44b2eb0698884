// Stand-in for the web app's upload server, which is not on this machine: a small HTTP server on
// 127.0.0.1 that takes the form Uploader posts (DeviceID, DataLoggerSession, RawData), decrypts
// RawData as StringCipher.Encrypt encrypted it, keeps each upload and answers with the address
// of a page on itself that shows that upload's text. A body it can't read gets 400.
//
// It answers whatever host a request names, so the program can be pointed at it as
// http://0.0.0.0:PORT/, which reaches this machine but which Mono, unlike 127.0.0.1, does not
// keep away from a proxy.
//
// Usage: mono UploadServer.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Zalvalor
{
    public class UploadServer
    {
        const string PassPhrase = "PASSPHRASE_PLACEHOLDER";
        readonly List<string> uploads = new List<string>();
        readonly TcpListener listener;
        readonly string address;

        static void Main(string[] args)
        {
            new UploadServer(int.Parse(args[0]));
            Console.WriteLine("upload server on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public UploadServer(int port)
        {
            address = "http://127.0.0.1:" + port + "/";
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                {
                    try { Answer(client.GetStream()); }
                    catch (IOException) { }
                }
            }
        }

        void Answer(NetworkStream stream)
        {
            // The request line and headers, up to the empty line.
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) return;
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] request = lines[0].Split(' ');
            int length = 0;
            foreach (string line in lines)
            {
                string lower = line.ToLowerInvariant();
                if (lower.StartsWith("content-length:")) length = int.Parse(line.Substring(15).Trim());
                if (lower.StartsWith("expect:")) Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            }
            byte[] body = new byte[length];
            for (int read = 0; read < length; )
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) return;
                read += n;
            }

            string status = "200 OK", text;
            try
            {
                text = request[0] == "POST" ? Store(Encoding.UTF8.GetString(body)) : Show(new Uri(new Uri(address), request[1]).AbsolutePath);
            }
            catch (KeyNotFoundException)
            {
                status = "404 Not Found";
                text = "no such upload";
            }
            catch (Exception ex)
            {
                status = "400 Bad Request";
                text = "bad upload: " + ex.Message;
            }
            byte[] answer = Encoding.UTF8.GetBytes(text);
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
        }

        static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        string Store(string form)
        {
            var values = HttpUtility.ParseQueryString(form);
            if (values["DeviceID"] == null || values["DataLoggerSession"] == null || values["RawData"] == null)
                throw new InvalidDataException("DeviceID, DataLoggerSession and RawData are needed");

            string text = StringCipher.Decrypt(values["RawData"], PassPhrase);
            lock (uploads)
            {
                uploads.Add(text);
                return address + "upload/" + uploads.Count;
            }
        }

        string Show(string path)
        {
            int number;
            lock (uploads)
            {
                if (!path.StartsWith("/upload/") || !int.TryParse(path.Substring(8), out number) || number < 1 || number > uploads.Count)
                    throw new KeyNotFoundException();
                return uploads[number - 1];
            }
        }
    }
}
