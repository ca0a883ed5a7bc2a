/*
 * Runs OldVideoHttpHandler behind a real HttpServer on loopback and drives it with HTTP requests.
 * Each command is a path of dash-separated fields ending in a camera id, or 0 for storage-wide
 * commands. SetUp records exactly one video file for one camera and then stops that camera's
 * driver, so the file count stays fixed for the assertions. Failures are read from the response
 * body together with their status code.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Brarovo.VideoSecurity.AgentC;
using Brarovo.VideoSecurity.VideoStorage;
using Brarovo.VideoUtils;
using NUnit.Framework;

namespace Brarovo.VideoSecurity.Tests
{
	public class OldVideoHttpHandlerTests : TestEnv
	{
		HttpServer server;
		string url, id;

		[SetUp]
		public void StartServer()
		{
			var camera = Camera(1);
			id = camera.Id.ToLower();
			var cfg = Settings(camera);
			Use(cfg);
			VideoManager.Instance.Start(cfg.Cameras);
			// The test waits for the first recorded file before going on, because later commands
			// read and cut that file.
			WaitFor(() => FileCount() == 1);
			// Stopping the driver keeps new files from appearing, so FileCount stays at 1 unless a
			// command changes it.
			VideoManager.Instance.GetDriver(new Guid(id)).Stop();
			server = new HttpServer("127.0.0.1", cfg.Port, new OldVideoHttpHandler());
			server.Start();
			url = "http://127.0.0.1:" + cfg.Port + "/";
		}

		[TearDown]
		public void StopServer()
		{
			server.Dispose();
		}

		/// <summary>
		/// Returns the body of any status: a WebException carrying a response is unwrapped, so 404
		/// and 500 bodies can be asserted like successful ones.
		/// </summary>
		string Get(string command, out HttpStatusCode status, string method = "GET", string body = null)
		{
			var request = (HttpWebRequest)WebRequest.Create(url + command);
			request.Method = method;
			if(body != null)
			{
				var data = Encoding.UTF8.GetBytes(body);
				// POST bodies are XML sent as UTF-8.
				request.ContentType = "text/xml; charset=utf-8";
				using(var s = request.GetRequestStream())
					s.Write(data, 0, data.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch(WebException ex) when(ex.Response != null)
			{
				response = (HttpWebResponse)ex.Response;
			}
			using(response)
			using(var reader = new StreamReader(response.GetResponseStream()))
			{
				status = response.StatusCode;
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Checks the status and passes the body as the failure message, so an unexpected error
		/// shows the server's text.
		/// </summary>
		string Get(string command, HttpStatusCode expected = HttpStatusCode.OK, string method = "GET", string body = null)
		{
			HttpStatusCode status;
			var text = Get(command, out status, method, body);
			Assert.That(status, Is.EqualTo(expected), text);
			return text;
		}

		[Test]
		public void AnswersEachCommand()
		{
			// videoinfo2 and videodata2 take seconds since 1970 on the local clock, while
			// videoinfo below takes UTC seconds; both refer to the current time.
			var videoTime = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
			var unixTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
			Assert.That(Get("videoinfo2-" + videoTime + "-60-60-0-" + id), Does.Contain("<result>1</result>").And.Contain("<string>avi</string>"));
			Assert.That(Get("videoinfo-" + unixTime + "-60-60-0-" + id), Does.Contain("<result>1</result>"));

			var recorded = File.ReadAllText(Directory.GetFiles(Path.Combine(Dir, "video"))[0]);
			// With part index 0, the whole recorded file is returned byte for byte.
			Assert.That(Get("videodata2-" + videoTime + "-60-60-0-" + id), Is.EqualTo(recorded));
			// The cut part is deleted once sent; the server deletes it after the response is complete.
			WaitFor(() => FileCount() == 1);
			// Part index 1 does not exist, so the server answers 500 with "Bad file number".
			Assert.That(Get("videodata2-" + videoTime + "-60-60-1-" + id, HttpStatusCode.InternalServerError), Is.EqualTo("Bad file number"));

			Assert.That(Get("deviceinfo-0-0-0-0-" + id), Does.Contain("<Name>Gate</Name>").And.Contain("<CameraIP>127.0.0.1:1</CameraIP>"));
			Assert.That(Get("storagecfg-0-0-0-0-0"), Does.Contain("<FileSaveTime>1</FileSaveTime>"));
			// The storage list reports the directory holding the recordings.
			Assert.That(Get("storegelist-0-0-0-0-0"), Does.Contain(Path.Combine(Dir, "video")));

			var list = "<VideoDevicesList><Devices><string>" + id + "</string></Devices></VideoDevicesList>";
			// Removing files for the listed camera answers "Ok" and deletes every recording of it.
			Assert.That(Get("removevideofiles", method: "POST", body: list), Is.EqualTo("Ok"));
			Assert.That(FileCount(), Is.EqualTo(0));
		}

		[Test]
		public void SetStorageAppliesAndSavesTheSettings()
		{
			// The current configuration is sent back with only FileSaveTime changed from 1 to 7.
			var cfg = Get("storagecfg-0-0-0-0-0").Replace("<FileSaveTime>1<", "<FileSaveTime>7<");
			Assert.That(Get("setstorage-0-0-0-0-0", method: "POST", body: cfg), Is.EqualTo("Ok"));
			// The change is applied in memory and also saved to VideoSecurity.xml.
			Assert.That(VideoStorageConfig.Instance.GetDeviceInfo(id).FileSaveTime, Is.EqualTo(7));
			Assert.That(File.ReadAllText(Path.Combine(Dir, "VideoSecurity.xml")), Does.Contain("<FileSaveTime>7<"));

			// An unparsable body answers 500 "Error" and leaves the previous value of 7 in place.
			Assert.That(Get("setstorage-0-0-0-0-0", HttpStatusCode.InternalServerError, "POST", "<not-a-config/>"), Is.EqualTo("Error"));
			Assert.That(VideoStorageConfig.Instance.GetDeviceInfo(id).FileSaveTime, Is.EqualTo(7));
		}

		[Test]
		public void RejectsUnknownCameraAndCommand()
		{
			// An id with no running driver is a server error, not a 404.
			Assert.That(Get("deviceinfo-0-0-0-0-" + Guid.NewGuid(), HttpStatusCode.InternalServerError), Is.EqualTo("Driver was not found"));
			Get("nosuchcommand-0-0-0-0-" + id, HttpStatusCode.NotFound);
			// A path without the dash-separated fields is also answered with 404.
			Get("favicon.ico", HttpStatusCode.NotFound);
		}
	}
}
