using System;
using System.Net;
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
				using(var client = new WebClient())
				{
					Assert.That(client.DownloadString("http://127.0.0.1:" + cfg.Port + "/deviceinfo-0-0-0-0-" + camera.Id),
						Does.Contain("<Name>Gate</Name>"));
				}
			}
		}
	}
}
