/*
 * Console entry point: loads the settings, starts the camera drivers, then serves HTTP until
 * Ctrl+C. The settings path is the first argument, or VideoSecurity.xml beside the executable.
 */
using System;
using System.IO;
using System.Threading;
using Brarovo.VideoSecurity.AgentC;
using Brarovo.VideoUtils;
using log4net;
using log4net.Config;

namespace Brarovo.VideoSecurity
{
	/// <summary>The service: loads the settings, starts the camera drivers and serves the old video HTTP protocol.</summary>
	static class VideoSecurityServer
	{
		public static readonly ILog EncoderLog = LogManager.GetLogger("Encoder");

		static void Main(string[] args)
		{
			BasicConfigurator.Configure();
			var stop = new ManualResetEvent(false);
			// Cancelling default termination makes Ctrl+C only release the wait, so the server is
			// disposed and the drivers are stopped.
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			using(var server = Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoSecurity.xml")))
			{
				Console.WriteLine("Serving on http://{0}:{1}/, Ctrl+C stops", Config.Instance.ListenAddress, Config.Instance.Port);
				stop.WaitOne();
			}
			VideoManager.Instance.Stop();
		}

		internal static HttpServer Start(string settingsFile)
		{
			// Load must come first, because the manager and the server read Config.Instance, which
			// Load replaces.
			Config.Load(settingsFile);
			VideoManager.Instance.Start(Config.Instance.Cameras);
			var server = new HttpServer(Config.Instance.ListenAddress, Config.Instance.Port, new OldVideoHttpHandler());
			server.Start();
			return server;
		}
	}
}
