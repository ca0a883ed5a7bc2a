/*
 * Checks how VideoNotificationHelper mails the fixture's SMTP sink under a loaded Config. SetUp
 * builds settings for a camera at port 1, which nothing listens on, and keeps its Guid. Run
 * applies a change to the notification settings, loads the Config and starts VideoManager with its
 * cameras; the mail bodies are expected to carry that camera's name and address. The tests cover
 * the daily throttle per message kind, mail switched off, admin recipients with a subject prefix,
 * and a test message sent with settings that were never loaded.
 */
using System;
using System.Linq;
using Brarovo.VideoSecurity.Notification;
using Brarovo.VideoUtils.Protocol;
using NUnit.Framework;

namespace Brarovo.VideoSecurity.Tests
{
	public class VideoNotificationHelperTests : TestEnv
	{
		Guid id;
		Config cfg;

		[SetUp]
		public void StartCamera()
		{
			var camera = Camera(1);
			// Camera ids are upper-cased Guid strings; parsing one gives the Guid the helper
			// methods take.
			id = new Guid(camera.Id);
			cfg = Settings(camera);
		}

		void Run(Action<NotificationConfig> change = null)
		{
			change?.Invoke(cfg.Storage.Notification);
			Use(cfg);
			VideoManager.Instance.Start(cfg.Cameras);
		}

		// the sink does not keep the order of arrival
		string[] Bodies()
		{
			return Smtp.ReceivedEmail.Select(m => m.MessageParts[0].BodyData).ToArray();
		}

		[Test]
		public void CameraErrorIsMailedOnceADay()
		{
			Run();
			VideoNotificationHelper.SendCameraError(id, "Lens broken");
			// The settings allow one error mail per day (EmailErrorByDay = 1), so this second call
			// is expected to be dropped.
			VideoNotificationHelper.SendCameraError(id, "Lens broken again");

			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(1));
			var mail = Smtp.ReceivedEmail[0];
			Assert.That(mail.Subject, Is.EqualTo("Video"));
			Assert.That(mail.ToAddresses.Select(a => a.Address), Is.EquivalentTo(new[] { "admin@test.local" }));
			Assert.That(Bodies()[0], Does.Contain("Camera: Gate").And.Contain("Lens broken").And.Contain("Id: " + id)
				.And.Contain("Address: 127.0.0.1:1").And.Contain("Computer: " + Environment.MachineName));

			// the not-working message has its own throttle
			VideoNotificationHelper.SendCameraNotConnected(id, "No picture");
			VideoNotificationHelper.SendCameraNotConnected(id, "No picture");
			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(2));
			Assert.That(Bodies(), Has.One.Contains("No picture").And.Contains("powered"));
		}

		[Test]
		public void GeneralErrorIsMailedOnceADay()
		{
			Run();
			VideoNotificationHelper.SendError("Disk full");
			VideoNotificationHelper.SendError("Disk full");
			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(1));
			Assert.That(Bodies()[0], Does.StartWith("Disk full"));
		}

		[Test]
		public void NothingIsSentWhenDisabled()
		{
			Run(n => n.NotifyErrorByEmail = n.NotifyCameraWorkingByEmail = false);
			VideoNotificationHelper.SendCameraError(id, "Lens broken");
			VideoNotificationHelper.SendCameraNotConnected(id, "No picture");
			VideoNotificationHelper.SendAdminMessageByEMail(id, "Restart", "!Restart ");

			cfg.Storage.Notification.NotifyErrorByEmail = true;
			// Error mail is switched on again but with a daily count of 0, which the test expects
			// still to send nothing.
			cfg.Storage.Notification.EmailErrorByDay = 0;
			Use(cfg);
			VideoNotificationHelper.SendCameraError(id, "Lens broken");
			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(0));
		}

		[Test]
		public void AdminAndTestMessages()
		{
			Run(n => n.NotyfyRestartTo = "one@test.local, two@test.local");
			// The last argument is put in front of the configured subject, giving "!Restart
			// Video", and the recipients come from the comma-separated NotyfyRestartTo list.
			VideoNotificationHelper.SendAdminMessageByEMail(id, "Restart: 127.0.0.1", "!Restart ");
			Assert.That(Smtp.ReceivedEmail[0].Subject, Is.EqualTo("!Restart Video"));
			Assert.That(Smtp.ReceivedEmail[0].ToAddresses.Select(a => a.Address), Is.EquivalentTo(new[] { "one@test.local", "two@test.local" }));

			// the test goes to the settings under test, not to the saved ones
			var tried = Mail();
			tried.EmailTo = "new@test.local";
			VideoNotificationHelper.SendTestMessage(tried, true);
			var test = Smtp.ReceivedEmail.Single(m => m.Subject == "Video");
			Assert.That(test.ToAddresses.Single().Address, Is.EqualTo("new@test.local"));
			Assert.That(test.MessageParts[0].BodyData, Does.Contain("Test error message"));
		}
	}
}
