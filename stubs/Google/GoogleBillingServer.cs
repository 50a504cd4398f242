// Stand-in for the game's receipt-check page (GoogleBilling.php): a local HTTP server that a test starts and points WWW at.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class GoogleBillingServer : IDisposable
{
	HttpListener listener = new HttpListener();
	public int Port;
	// The receipts (the posted Response field) of every check, accepted or not.
	public List<string> Receipts = new List<string>();

	// "127.0.0.1:port", for the WWW host map.
	public string Host
	{
		get { return "127.0.0.1:" + Port; }
	}

	public static GoogleBillingServer Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		GoogleBillingServer server = new GoogleBillingServer();
		server.Port = port;
		server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.listener.Start();
		Thread thread = new Thread(server.Serve);
		thread.IsBackground = true;
		thread.Start();
		return server;
	}

	void Serve()
	{
		while(true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch(Exception)
			{
				return;	// stopped
			}
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string response = form["Response"];
			lock(Receipts) Receipts.Add(response);

			// A receipt is good when it carries the signature the Google stand-in gave it.
			bool bValid = response != null && form["Signature"] == Google.Sign(response);
			byte[] answer = Encoding.UTF8.GetBytes(bValid ? "!ok!" : "!fail!");
			context.Response.ContentType = "text/plain";
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		listener.Close();
	}
}
