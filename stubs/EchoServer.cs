// Stand-in for the remote SOAP/REST service, which can't be had here: a small HttpListener on
// localhost that answers every request with a text built from what it received, and keeps each
// text so that a caller can wait for a post whose reply it never sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace allLibs.Stubs
{
    public class EchoServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> received = new List<string>();

        public void Start(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
        }

        // Returns the first received text that contains the given part, or null when none arrives in time.
        public string WaitFor(string part, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            lock (received)
                while (true)
                {
                    string found = received.Find(text => text.Contains(part));
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (found != null || left <= 0) return found;
                    Monitor.Wait(received, left);
                }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string text = request.HttpMethod + " " + request.RawUrl + "\nSOAPAction: " + request.Headers["SOAPAction"]
                + "\nAuthorization: " + request.Headers["Authorization"] + "\n\n" + body;
            lock (received)
            {
                received.Add(text);
                Monitor.PulseAll(received);
            }
            byte[] reply = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
