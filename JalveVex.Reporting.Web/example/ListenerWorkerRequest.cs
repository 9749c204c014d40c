using System;
using System.IO;
using System.Net;
using System.Web.Hosting;

namespace JalveVex.Reporting.Web.Example
{
	/// <summary>
	/// One listener request as ASP.NET sees it: the method, headers and body of the request; the
	/// status, headers and body of the answer, which is sent whole when the request ends.
	/// </summary>
	internal class ListenerWorkerRequest : SimpleWorkerRequest
	{
		private HttpListenerContext context;
		private byte[] body;
		private MemoryStream output = new MemoryStream();

		public ListenerWorkerRequest(HttpListenerContext context)
			: base(PageOf(context.Request.Url), context.Request.Url.Query.TrimStart('?'), null)
		{
			this.context = context;
			MemoryStream input = new MemoryStream();
			context.Request.InputStream.CopyTo(input);
			body = input.ToArray();
		}

		/// <summary>
		/// The path below the application; "/" is Default.aspx.
		/// </summary>
		private static string PageOf(Uri url)
		{
			string page = url.AbsolutePath.TrimStart('/');
			return page.Length == 0 ? "Default.aspx" : page;
		}

		public override string GetHttpVerbName()
		{
			return context.Request.HttpMethod;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return context.Request.Headers[GetKnownRequestHeaderName(index)];
		}

		public override string GetUnknownRequestHeader(string name)
		{
			return context.Request.Headers[name];
		}

		public override byte[] GetPreloadedEntityBody()
		{
			return body;
		}

		public override bool IsEntireEntityBodyIsPreloaded()
		{
			return true;
		}

		public override string GetServerName()
		{
			return context.Request.Url.Host;
		}

		public override int GetLocalPort()
		{
			return context.Request.Url.Port;
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			context.Response.StatusCode = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		/// <summary>
		/// The listener sets Content-Length itself from the body.
		/// </summary>
		public override void SendUnknownResponseHeader(string name, string value)
		{
			if (name == "Content-Type")
				context.Response.ContentType = value;
			else if (name != "Content-Length")
				context.Response.AddHeader(name, value);
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			output.Write(data, 0, length);
		}

		public override void FlushResponse(bool finalFlush)
		{
		}

		public override void EndOfRequest()
		{
			context.Response.ContentLength64 = output.Length;
			context.Response.OutputStream.Write(output.GetBuffer(), 0, (int)output.Length);
			context.Response.Close();
		}
	}
}
