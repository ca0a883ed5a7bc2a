// Stands in for the AgentC HTTP server library: the handler contract and a server over HttpListener that hands
// each request ("<METHOD>", raw URL) to its handlers in turn.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Brarovo.VideoUtils
{
	public enum ProcessedRequestResult { Unprocessed, ProcessedAndClose }

	public interface IServer
	{
		string ReadBuffer(object context);
		void SendString(object context, string text, bool isError);
		void UploadFile(object context, string fileName, bool deleteAfterUpload);
	}

	public abstract class BaseListnerHandler
	{
		public abstract ProcessedRequestResult OnCommand(IServer sender, string httpMethod, string cmd, object context);
	}

	public class HttpServer : IServer, IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly BaseListnerHandler[] handlers;
		Thread thread;

		public HttpServer(string address, int port, params BaseListnerHandler[] handlers)
		{
			this.handlers = handlers;
			listener.Prefixes.Add("http://" + address + ":" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			thread = new Thread(Listen) { IsBackground = true, Name = "HttpServer" };
			thread.Start();
		}

		void Listen()
		{
			while(listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch(Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Process(context));
			}
		}

		void Process(HttpListenerContext context)
		{
			try
			{
				foreach(var handler in handlers)
				{
					if(handler.OnCommand(this, context.Request.HttpMethod, context.Request.RawUrl, context) != ProcessedRequestResult.Unprocessed)
						return;
				}
				context.Response.StatusCode = 404;
			}
			finally
			{
				context.Response.Close();
			}
		}

		public string ReadBuffer(object context)
		{
			var request = ((HttpListenerContext)context).Request;
			using(var reader = new StreamReader(request.InputStream, request.ContentEncoding))
			{
				return reader.ReadToEnd();
			}
		}

		public void SendString(object context, string text, bool isError)
		{
			var response = ((HttpListenerContext)context).Response;
			var data = Encoding.UTF8.GetBytes(text);
			response.StatusCode = isError ? 500 : 200;
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = data.Length;
			response.OutputStream.Write(data, 0, data.Length);
		}

		public void UploadFile(object context, string fileName, bool deleteAfterUpload)
		{
			var response = ((HttpListenerContext)context).Response;
			using(var file = File.OpenRead(fileName))
			{
				response.ContentType = "application/octet-stream";
				response.ContentLength64 = file.Length;
				file.CopyTo(response.OutputStream);
			}
			if(deleteAfterUpload)
			{
				File.Delete(fileName);
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
