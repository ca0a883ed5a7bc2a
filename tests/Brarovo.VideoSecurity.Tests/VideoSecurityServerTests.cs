using System;
using System.Net.Sockets;
using NUnit.Framework;

namespace Brarovo.VideoSecurity.Tests
{
	public class VideoSecurityServerTests : TestEnv
	{
		[Test]
		public void StartBringsTheConfiguredCameraUpAndServesIt()
		{
			var camera = Camera(1);
			var cfg = Settings(camera);
			using(VideoSecurityServer.Start(Write(cfg)))
			{
				WaitFor(() => FileCount() == 1);
				Assert.That(VideoManager.Instance.GetDriver(new Guid(camera.Id)).IsDriverWorked(), Is.True);
				VideoManager.Instance.CheckDrivers();
				Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(0));
				// What it answers is checked by OldVideoHttpHandlerTests; here only that the configured port is served.
				using(var client = new TcpClient("127.0.0.1", cfg.Port))
					Assert.That(client.Connected, Is.True);
			}
		}
	}
}
