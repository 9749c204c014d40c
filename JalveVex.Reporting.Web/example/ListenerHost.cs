using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace JalveVex.Reporting.Web.Example
{
	/// <summary>
	/// Lives in the ASP.NET application's domain: takes requests from an HttpListener and runs
	/// each through the ASP.NET runtime.
	/// </summary>
	public class ListenerHost : MarshalByRefObject
	{
		private HttpListener listener;

		public void Start(string prefix)
		{
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
			}
		}

		/// <summary>
		/// The host lives as long as the process; its remoting lease never ends.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
