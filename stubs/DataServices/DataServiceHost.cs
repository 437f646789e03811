// Stand-in for the WCF Data Services host (System.Data.Services): serves a data service type at its
// base addresses over HTTP/1.1, one request per connection and one at a time. It listens through a
// TcpListener rather than HttpListener, because Mono's HttpListener answers 411 to a POST that has
// no body and no Content-Length, which is how Mono's HttpWebRequest sends one.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace System.Data.Services
{
    public class DataServiceHost
    {
        /// <summary>
        /// One listener per port, shared by every host with a base address at that port.
        /// </summary>
        private static readonly Dictionary<int, Port> ports = new Dictionary<int, Port>();

        private readonly Type serviceType;

        private readonly Uri[] baseAddresses;

        private readonly DataServiceConfiguration configuration = new DataServiceConfiguration();

        public DataServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            this.serviceType = serviceType;
            this.baseAddresses = baseAddresses;
        }

        /// <summary>
        /// Lets the service set its access rules through its static InitializeService, then starts
        /// serving its base addresses.
        /// </summary>
        public void Open()
        {
            MethodInfo initialize = serviceType.GetMethod("InitializeService", BindingFlags.Public | BindingFlags.Static);
            if (initialize != null)
                initialize.Invoke(null, new object[] { configuration });
            lock (ports)
                foreach (Uri address in baseAddresses)
                {
                    Port port;
                    if (!ports.TryGetValue(address.Port, out port))
                        ports[address.Port] = port = new Port(address);
                    port.Roots[address] = this;
                }
        }

        public void Close()
        {
            lock (ports)
                foreach (Uri address in baseAddresses)
                {
                    Port port = ports[address.Port];
                    port.Roots.Remove(address);
                    if (port.Roots.Count == 0)
                    {
                        port.Listener.Stop();
                        ports.Remove(address.Port);
                    }
                }
        }

        private Response Answer(Request request, Uri root)
        {
            IRequestHandler service = (IRequestHandler)Activator.CreateInstance(serviceType);
            return service.ProcessRequest(request, root, configuration);
        }

        private class Port
        {
            internal readonly Dictionary<Uri, DataServiceHost> Roots = new Dictionary<Uri, DataServiceHost>();

            internal readonly TcpListener Listener;

            internal Port(Uri address)
            {
                Listener = new TcpListener(Dns.GetHostAddresses(address.DnsSafeHost).First(a => a.AddressFamily == AddressFamily.InterNetwork), address.Port);
                Listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = Listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return; // stopped
                    }
                    using (client)
                        try
                        {
                            Answer(client.GetStream());
                        }
                        catch (Exception)
                        {
                            // The client went away or sent no request; serve the next one.
                        }
                }
            }

            /// <summary>
            /// Reads one request (its body is Content-Length bytes, none without it) and writes the
            /// answer of the host whose base address the path falls under.
            /// </summary>
            private void Answer(Stream stream)
            {
                string[] requestLine = ReadLine(stream).Split(' ');
                Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    headers[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
                string value;
                if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] proceed = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    stream.Write(proceed, 0, proceed.Length);
                }
                byte[] body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
                for (int read = 0, count; read < body.Length; read += count)
                    if ((count = stream.Read(body, read, body.Length - read)) == 0)
                        throw new EndOfStreamException();

                string path = requestLine[1].Split('?')[0].TrimEnd('/') + "/";
                KeyValuePair<Uri, DataServiceHost> root;
                lock (ports)
                    root = Roots.FirstOrDefault(r => path.StartsWith(r.Key.AbsolutePath, StringComparison.OrdinalIgnoreCase));
                headers.TryGetValue("Content-Type", out value);
                Response response = root.Value == null ? new Response(404)
                    : root.Value.Answer(new Request(requestLine[0], requestLine[1], value, Encoding.UTF8.GetString(body)), root.Key);
                response.WriteTo(stream);
            }

            private static string ReadLine(Stream stream)
            {
                StringBuilder line = new StringBuilder();
                for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
                    if (b != '\r')
                        line.Append((char)b);
                return line.ToString();
            }
        }
    }
}
