/*
 * Base fixture for the video service tests: one SMTP sink per fixture on the loopback address at a
 * random port, and a fresh temp folder per test. Settings builds a one-camera Config whose storage
 * sits under that folder and whose mail goes to the sink. Use writes that Config as XML and loads
 * it through Config.Load, so tests call it before starting drivers. Clean stops the VideoManager
 * singleton before deleting the folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using Brarovo.VideoUtils;
using Brarovo.VideoUtils.Protocol;
using netDumbster.smtp;
using NUnit.Framework;

namespace Brarovo.VideoSecurity.Tests
{
	/// <summary>A temp folder, an SMTP sink on 127.0.0.1 and settings written to a file and loaded as the service does.</summary>
	public abstract class TestEnv
	{
		protected string Dir;
		protected SimpleSmtpServer Smtp;

		[OneTimeSetUp]
		public void StartSink()
		{
			Smtp = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();
		}

		[OneTimeTearDown]
		public void StopSink()
		{
			Smtp.Stop();
		}

		[SetUp]
		public void MakeDir()
		{
			Dir = Path.Combine(Path.GetTempPath(), "vs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			// The sink lives for the whole fixture, so its mail from earlier tests is cleared here
			// to keep counts per test.
			Smtp.ClearReceivedEmail();
		}

		[TearDown]
		public void Clean()
		{
			// Stopped before the delete so no driver is still writing into Dir when the folder is
			// removed.
			VideoManager.Instance.Stop();
			Directory.Delete(Dir, true);
		}

		protected NotificationConfig Mail()
		{
			return new NotificationConfig
			{
				NotifyErrorByEmail = true, EmailErrorByDay = 1, NotifyCameraWorkingByEmail = true, EmailCameraWorkingByDay = 1,
				EmailTo = "admin@test.local", EmailFrom = "video@test.local", EmailSubject = "Video",
				SmtpServer = "127.0.0.1", SmtpPort = Smtp.Configuration.Port
			};
		}

		/// <summary>Settings for one camera recording into Dir/video, one minute per file.</summary>
		protected Config Settings(DeviceSettings camera)
		{
			var cfg = new Config { Port = FreePort() };
			cfg.Cameras.Add(camera);
			cfg.Storage.Devices.Add(new VideoStorageCfg { Id = camera.Id, StoragePath = Path.Combine(Dir, "video"), FileSaveTime = 1 });
			cfg.Storage.Notification = Mail();
			return cfg;
		}

		protected string Write(Config cfg)
		{
			var file = Path.Combine(Dir, "VideoSecurity.xml");
			using(var writer = File.CreateText(file))
			{
				new XmlSerializer(typeof(Config)).Serialize(writer, cfg);
			}
			return file;
		}

		protected void Use(Config cfg)
		{
			Config.Load(Write(cfg));
		}

		protected static IPCameraSettings Camera(int port)
		{
			return new IPCameraSettings { Id = Guid.NewGuid().ToString().ToUpper(), friendlyName = "Gate", DriverName = "IPCamera", CameraIP = "127.0.0.1:" + port, ModelName = "M1" };
		}

		protected static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			// Port 0 lets the OS pick a free port; the listener is then stopped so the number can
			// be handed to Config.
			var port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		protected int FileCount()
		{
			var video = Path.Combine(Dir, "video");
			return Directory.Exists(video) ? Directory.GetFiles(video).Length : 0;
		}

		protected static void WaitFor(Func<bool> condition)
		{
			// Polls up to 100 times, 100 ms apart, about ten seconds, then asserts once more so
			// that a late success still passes.
			for(var i = 0; i < 100 && !condition(); i++)
				Thread.Sleep(100);
			Assert.That(condition(), Is.True);
		}
	}
}
