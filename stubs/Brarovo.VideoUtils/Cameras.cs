// Stands in for the camera part of Brarovo.VideoUtils: camera settings, the camera driver contract and the IP camera
// factory. There is no camera here: a stand-in camera writes one small file per recording into the storage folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace Brarovo.VideoUtils
{
	public delegate void ErrorEventHandler(Guid senderId, ErrorArg e);

	public delegate void NewFileEventHandler(Guid senderId, NewFileArg e);

	public class ErrorArg : EventArgs
	{
		public enum ErrorActionEnum { None, Restart, WaitForRestart, FatalError }

		public ErrorArg(string description, ErrorActionEnum errorAction)
		{
			Description = description;
			ErrorAction = errorAction;
		}

		public string Description { get; private set; }
		public ErrorActionEnum ErrorAction { get; private set; }
	}

	public class NewFileArg : EventArgs
	{
		public string FileName { get; set; }
		public DateTime StartTime { get; set; }
	}

	public class DeviceSettings
	{
		public string Id { get; set; }
		public string friendlyName;
	}

	public class IPCameraSettings : DeviceSettings
	{
		public string DriverName { get; set; }
		/// <summary>Host or host:port of the camera (port 80 when none is given).</summary>
		public string CameraIP { get; set; }
		public string ModelName { get; set; }

		/// <summary>Brings settings of an older format up to date; this format has no older one.</summary>
		public void Upgrade()
		{
		}
	}

	public class VideoDriverSettings : DeviceSettings
	{
		public string DevicePath { get; set; }
		public bool UseDirectShowToCapture { get; set; }
	}

	public interface ICameraDriver
	{
		event ErrorEventHandler ErrorEvent;
		event NewFileEventHandler NewFileEvent;
		void StartSaveFile(string path);
		void StopSaveFile();
		void Close();
		bool IsCameraStopped();
		double GetEncodingTime(string fileName);
	}

	public interface IIPCamera
	{
		void Init(IPCameraSettings settings);
	}

	public interface ICameraUtils
	{
	}

	public class FailedToCreateSaveDirectoryException : Exception
	{
		public FailedToCreateSaveDirectoryException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>Stand-in camera: each StartSaveFile writes a new file and raises NewFileEvent.</summary>
	public class FileCamera : ICameraDriver
	{
		readonly Dictionary<string, double> encodingTimes = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
		string currentFile;
		DateTime currentStart;

		protected Guid CameraId { get; set; }
		protected string CameraName { get; set; }

		public event ErrorEventHandler ErrorEvent;
		public event NewFileEventHandler NewFileEvent;

		public void StartSaveFile(string path)
		{
			try
			{
				Directory.CreateDirectory(path);
			}
			catch(Exception ex)
			{
				throw new FailedToCreateSaveDirectoryException("Failed to create directory " + path, ex);
			}
			currentStart = DateTime.Now;
			currentFile = Path.Combine(path, currentStart.ToString("yyyyMMdd_HHmmss_fff") + ".avi");
			File.WriteAllText(currentFile, "video of " + CameraName + " from " + currentStart.ToString("o"));
			NewFileEvent?.Invoke(CameraId, new NewFileArg { FileName = currentFile, StartTime = currentStart });
		}

		public void StopSaveFile()
		{
			if(currentFile != null)
			{
				encodingTimes[currentFile] = (DateTime.Now - currentStart).TotalSeconds;
			}
			currentFile = null;
		}

		public void Close()
		{
			StopSaveFile();
		}

		public bool IsCameraStopped()
		{
			return currentFile == null;
		}

		public double GetEncodingTime(string fileName)
		{
			double seconds;
			return encodingTimes.TryGetValue(fileName, out seconds) ? seconds : 0;
		}
	}

	public class IPCamera : FileCamera, IIPCamera
	{
		public void Init(IPCameraSettings settings)
		{
			CameraId = new Guid(settings.Id);
			CameraName = settings.CameraIP;
		}
	}

	public class DLink2121 : IPCamera
	{
	}

	public static class IPCameraFactory
	{
		public static ICameraDriver Create(IPCameraSettings settings)
		{
			return settings.DriverName == "DLink2121" ? new DLink2121() : new IPCamera();
		}

		// The stand-in cameras can neither be rebooted nor have their clock set.
		public static bool CanRestart(IPCameraSettings settings)
		{
			return false;
		}

		public static string DoRestart(IPCameraSettings settings, ref ICameraUtils utils)
		{
			throw new NotSupportedException("Camera restart: " + settings.DriverName);
		}

		public static bool CanSynchronizeTime(IPCameraSettings settings)
		{
			return false;
		}

		public static void DoSynchronizeTime(IPCameraSettings settings, double accuracy, ref ICameraUtils utils)
		{
			throw new NotSupportedException("Camera time sync: " + settings.DriverName);
		}
	}

	public static class IPCameraUtils
	{
		static readonly DateTime Epoch = new DateTime(1970, 1, 1);

		public static DateTime FromUnixTime(uint time)
		{
			return DateTime.SpecifyKind(Epoch, DateTimeKind.Utc).AddSeconds(time).ToLocalTime();
		}

		public static DateTime FromVideoTime(long time)
		{
			return Epoch.AddSeconds(time);
		}

		/// <summary>DirectShow is not here, so the length of a file cannot be read: 0 (unknown).</summary>
		public static long GetDurationDirectShow(string fileName)
		{
			return 0;
		}
	}

	public static class ConnectionHelper
	{
		public enum LogLevel { None, Debug, Info }

		/// <summary>TCP connect to the camera address; null when the settings name no address.</summary>
		public static bool? IsConnected(IPCameraSettings settings, LogLevel logLevel)
		{
			if(string.IsNullOrEmpty(settings.CameraIP))
				return null;
			var parts = settings.CameraIP.Split(':');
			using(var client = new TcpClient())
			{
				try
				{
					return client.ConnectAsync(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 80).Wait(3000) && client.Connected;
				}
				catch(AggregateException)
				{
					return false;
				}
			}
		}
	}

	public static class VideoEncoder
	{
		/// <summary>No encoder here: copies the whole file (not only seconds from..to) and adds its extension to path.</summary>
		public static bool CopyPartTo(string videoData, ref string path, long from, long to)
		{
			path += Path.GetExtension(videoData);
			File.Copy(videoData, path, true);
			return true;
		}
	}
}

namespace Brarovo.VideoUtils.DirectShow
{
	public class DirectShowCaptureDevice : FileCamera
	{
		public void Init(VideoDriverSettings settings)
		{
			CameraId = new Guid(settings.Id);
			CameraName = settings.DevicePath;
		}
	}

	public class WMEDevice : DirectShowCaptureDevice
	{
	}
}
