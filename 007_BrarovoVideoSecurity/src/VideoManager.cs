/*
 * Keeps one driver per camera id in a dictionary guarded by its own lock. Each configured camera
 * is started separately, and a failure is logged and notified without stopping the others. The
 * first Start also creates a watchdog timer that asks every driver whether it works and reports
 * each one that does not. Stop disposes that timer first, then stops and forgets all drivers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brarovo.VideoSecurity.Notification;
using Brarovo.VideoSecurity.Properties;
using Brarovo.VideoSecurity.VideoProtocol.VideoInfo;
using Brarovo.VideoUtils;
using Brarovo.VideoUtils.Protocol;
using log4net;

namespace Brarovo.VideoSecurity
{
	/// <summary>The running camera drivers: creates, starts and stops one VideoDriver per configured camera.</summary>
	class VideoManager
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(VideoManager));

		public static readonly VideoManager Instance = new VideoManager();

		readonly Dictionary<Guid, IVideoDriver> drivers = new Dictionary<Guid, IVideoDriver>();

		System.Threading.Timer watchdog;

		public VersionInfo VersionInfo { get; } = new VersionInfo { VideoVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString() };

		/// <summary>The proxy the cameras are reached through, as last set by a client.</summary>
		public ProxyConfig Proxy { get; private set; }

		public IVideoDriver GetDriver(Guid id)
		{
			lock(drivers)
			{
				IVideoDriver driver;
				// An unknown id gives null rather than throwing.
				return drivers.TryGetValue(id, out driver) ? driver : null;
			}
		}

		public IEnumerable<IVideoDriver> GetDrivers()
		{
			lock(drivers)
			{
				// Returns a copy, so callers can iterate and call drivers without holding the lock
				// while other threads add or clear entries.
				return drivers.Values.ToList();
			}
		}

		public void SetNewProxy(ProxyConfig proxy)
		{
			Proxy = proxy;
		}

		public void Start(IEnumerable<DeviceSettings> cameras)
		{
			foreach(var settings in cameras)
			{
				try
				{
					// The try covers one camera, so a failing camera is logged and reported and
					// the loop goes on to the next.
					Start(new VideoDriver(settings.Id), settings);
				}
				catch(Exception ex)
				{
					Log.Error("Failed to start camera " + settings.Id, ex);
					VideoNotificationHelper.SendError(string.Format(Resources.VideoManager_FailedToStartCamera, settings.friendlyName, ex.Message));
				}
			}
			// Only the first Start creates the timer, so repeated starts do not stack watchdogs.
			if(watchdog == null)
			{
				// The first check runs one minute after start, then every minute, on a thread-pool
				// thread.
				watchdog = new System.Threading.Timer(state => CheckDrivers(), null, 60000, 60000);
			}
		}

		/// <summary>Reports each camera whose driver has stopped or has had no watchdog tick for 10 minutes.</summary>
		internal void CheckDrivers()
		{
			foreach(var driver in GetDrivers().Where(d => !d.IsDriverWorked()))
			{
				VideoNotificationHelper.SendCameraNotConnected(driver.GetId(), Resources.VideoManager_CameraIsNotRecording);
			}
		}

		internal void Start(IVideoDriver driver, DeviceSettings settings)
		{
			lock(drivers)
			{
				// The driver is stored before Setup and Start, so a driver whose start throws
				// stays in the map and is seen by the watchdog; a driver with the same id is
				// replaced.
				drivers[driver.GetId()] = driver;
			}
			driver.Setup(settings);
			driver.Start();
		}

		public void Stop()
		{
			// Disposing the timer before stopping the drivers keeps new checks from starting
			// against them.
			watchdog?.Dispose();
			watchdog = null;
			foreach(var driver in GetDrivers())
			{
				driver.Stop();
			}
			lock(drivers)
			{
				drivers.Clear();
			}
		}
	}
}
