// Stand-in for the internet: no request leaves this machine. The player points the process's web
// proxy at a small web server on the loopback address, which answers every page with a plain HTML
// document; started offline, the proxy points at a closed loopback port, so every request fails.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Internet
	{
		static TcpListener server;

		public static bool Online { get; private set; }

		public static void Start(bool online)
		{
			Online = online;
			int port;
			if (online)
			{
				if (server == null)
				{
					server = new TcpListener(IPAddress.Loopback, 0);
					server.Start();
					new Thread(Serve) { IsBackground = true }.Start();
				}
				port = ((IPEndPoint)server.LocalEndpoint).Port;
			}
			else
			{
				var closed = new TcpListener(IPAddress.Loopback, 0);
				closed.Start();
				port = ((IPEndPoint)closed.LocalEndpoint).Port;
				closed.Stop();
			}
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
		}

		static void Serve()
		{
			while (true)
			{
				using (var client = server.AcceptTcpClient())
				using (var stream = client.GetStream())
				{
					var buffer = new byte[8192];
					var request = new StringBuilder();
					while (!request.ToString().Contains("\r\n\r\n"))
					{
						int n = stream.Read(buffer, 0, buffer.Length);
						if (n == 0) break;
						request.Append(Encoding.ASCII.GetString(buffer, 0, n));
					}
					string line = request.ToString().Split('\r')[0];
					string body = "<!doctype html><html><head><title>Page</title></head><body>" + WebUtility.HtmlEncode(line) + "</body></html>";
					string reply = "HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body;
					var bytes = Encoding.UTF8.GetBytes(reply);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
		}
	}
}
