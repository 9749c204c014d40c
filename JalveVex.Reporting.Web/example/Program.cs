using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace JalveVex.Reporting.Web.Example
{
	/// <summary>
	/// Serves the pages of this folder on http://127.0.0.1:PORT/ (port 8080 unless given) until
	/// the process is stopped.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			// The program runs from bin/, below the folder that holds Default.aspx.
			string folder = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));
			Start(folder, port);
			Console.WriteLine("Serving http://127.0.0.1:" + port + "/Default.aspx");
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Starts an ASP.NET application over the folder, in an application domain of its own, and
		/// a listener there that hands each request to it.
		/// </summary>
		public static ListenerHost Start(string folder, int port)
		{
			ListenerHost host = (ListenerHost)ApplicationHost.CreateApplicationHost(typeof(ListenerHost), "/", folder);
			host.Start("http://127.0.0.1:" + port + "/");
			return host;
		}
	}
}
