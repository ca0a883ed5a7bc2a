/*
 * Drives one VideoDriver through VideoManager and Storage, with a TcpListener on the loopback
 * playing the camera. Start builds settings for that listener's port and lets a test alter the
 * Config before it is loaded. It then hooks ErrorEvent into a locked list and starts the driver.
 * Tick sends a DriverTimer command and waits on its event. The tests check new files on start, on
 * ChangeFile and on the timer, what happens once the camera stops listening, and a storage path
 * that cannot exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Brarovo.VideoSecurity.VideoStorage;
using Brarovo.VideoUtils;
using NUnit.Framework;

namespace Brarovo.VideoSecurity.Tests
{
	public class VideoDriverTests : TestEnv
	{
		TcpListener camera;
		readonly List<ErrorArg> errors = new List<ErrorArg>();

		[SetUp]
		public void StartCamera()
		{
			camera = new TcpListener(IPAddress.Loopback, 0);
			camera.Start();
			errors.Clear();
		}

		[TearDown]
		public void StopCamera()
		{
			camera.Stop();
		}

		VideoDriver Start(Action<Config> change = null)
		{
			var settings = Camera(((IPEndPoint)camera.LocalEndpoint).Port);
			var cfg = Settings(settings);
			change?.Invoke(cfg);
			Use(cfg);
			var driver = new VideoDriver(settings.Id);
			// The list is also read under the same lock in the tests, so adds and reads never
			// overlap.
			driver.ErrorEvent += (id, e) => { lock(errors) errors.Add(e); };
			VideoManager.Instance.Start(driver, settings);
			return driver;
		}

		static void Tick(VideoDriver driver)
		{
			var done = new ManualResetEvent(false);
			driver.ProcessCommand(new DriverCommand(DriverCommandType.DriverTimer, null) { CommandEvent = done });
			// Waits up to ten seconds for the driver to set CommandEvent; false means the command
			// was not handled in time.
			Assert.That(done.WaitOne(10000), Is.True);
		}

		static int Closed(IVideoDriver driver)
		{
			// Counts the files Storage lists for this driver within an hour either side of now;
			// the test expects the file still being written to be left out until Stop.
			return Storage.Instance.GetFileInfoForDateTime(driver, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), false).Count;
		}

		[Test]
		public void RecordsChangesFilesOnTimerAndStops()
		{
			var driver = Start();
			WaitFor(() => FileCount() == 1);

			driver.ChangeFile();
			WaitFor(() => FileCount() == 2);

			Tick(driver);
			WaitFor(() => FileCount() == 3);
			// files are marked under the upper-case id and closed under the lower-case one
			WaitFor(() => Closed(driver) == 2);

			driver.Stop();
			Assert.That(driver.IsDriverWorked(), Is.False);
			Assert.That(Closed(driver), Is.EqualTo(3));
			var ex = Assert.Throws<Exception>(driver.ChangeFile);
			Assert.That(ex.Message, Does.EndWith("not running: ChangeFile"));
		}

		[Test]
		public void UnreachableCameraIsReportedAndNotRecreated()
		{
			var driver = Start();
			WaitFor(() => FileCount() == 1);
			camera.Stop();

			Tick(driver);
			Tick(driver);

			Assert.That(FileCount(), Is.EqualTo(1));
			lock(errors)
			{
				Assert.That(errors.Select(e => e.Description), Has.Some.StartsWith("No connection to camera 127.0.0.1:"));
				Assert.That(errors.Select(e => e.ErrorAction), Is.All.EqualTo(ErrorArg.ErrorActionEnum.None));
			}
		}

		[Test]
		public void UnwritableStorageIsFatalMailedAndStopsTheDriver()
		{
			var blocker = Path.Combine(Dir, "file");
			File.WriteAllText(blocker, "");
			// StoragePath goes under a regular file, so the folder can never be created.
			var driver = Start(cfg => cfg.Storage.Devices[0].StoragePath = Path.Combine(blocker, "video"));

			WaitFor(() => { lock(errors) return errors.Any(e => e.ErrorAction == ErrorArg.ErrorActionEnum.FatalError); });
			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(1));
			Assert.That(Smtp.ReceivedEmail[0].MessageParts[0].BodyData, Does.Contain("The storage path is not available"));
			WaitFor(() => !driver.IsDriverWorked());

			// With the driver already stopped, CheckDrivers is expected to send the second mail,
			// the one saying the camera is not recording.
			VideoManager.Instance.CheckDrivers();
			Assert.That(Smtp.ReceivedEmailCount, Is.EqualTo(2));
			Assert.That(Smtp.ReceivedEmail.Select(m => m.MessageParts[0].BodyData), Has.One.Contains("The camera is not recording"));
		}
	}
}
