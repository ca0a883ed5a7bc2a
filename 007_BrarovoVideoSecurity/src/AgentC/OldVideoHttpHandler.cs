/*
 * Serves a line-based video-archive protocol over the listener. OnCommand passes the request text
 * to ProcessCommand, which parses the first line with a regex (or a dash split as a fallback) and
 * dispatches by command word to device info, storage config, storage list, file-count queries or
 * clip extraction. OnCommand then writes back a string, uploads a produced file, or reads a POST
 * body for the two setter commands. A videoinfo query stores its file list in a small cache keyed
 * by time window and device. A following videodata query with the same key takes that list, so its
 * index refers to the same file order the count was based on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using log4net;

using Brarovo.VideoSecurity.Properties;
using Brarovo.VideoSecurity.VideoStorage;
using Brarovo.VideoUtils;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoSecurity.AgentC
{
	/// <summary>
	/// Read-only event data: the three values are fixed by the constructor and exposed only through
	/// getters.
	/// </summary>
	public class DeviceStatusArg : EventArgs
	{
		private String deviceId;
		private String status;
		private bool error;

		public DeviceStatusArg(String deviceId, String status, bool error)
		{
			this.deviceId = deviceId;
			this.status = status;
			this.error = error;
		}

		public String DeviceId
		{
			get { return deviceId; }
		}

		public String Status
		{
			get { return status; }
		}

		public bool Error
		{
			get { return error; }
		}
	}

	class OldVideoHttpHandler : BaseListnerHandler
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(OldVideoHttpHandler));

		/// <summary>
		/// Parses "GET /command-t1-t2-t3-t4-id"; the command group is greedy and can swallow
		/// dashes, which ProcessCommand detects and repairs with a manual split.
		/// </summary>
		readonly Regex regex = new Regex("^GET /(?<command>[^']+)-(?<time1>\\d+)-(?<time2>\\d+)-(?<time3>\\d+)-(?<time4>\\d+)-(?<id>[^\\s]+).*");
		/// <summary>
		/// Maps a query window plus device to the file list last reported for it; access is guarded
		/// by locking the dictionary itself.
		/// </summary>
		readonly Dictionary<VideoInfoCach, List<StorageFileInfo>> videoInfoCach = new Dictionary<VideoInfoCach, List<StorageFileInfo>>();

		/// <summary>
		/// Returns Unprocessed only when ProcessCommand does not recognize the request line; every
		/// other path, including failures, replies and returns ProcessedAndClose.
		/// </summary>
		public override ProcessedRequestResult OnCommand(IServer sender, string httpMethod, string cmd, object context)
		{
			try
			{
				string result;
				string fileToUpload;
				string command = httpMethod + @" " + cmd;

				var setCommand = SetCommands.None;

				// The request line must be classified before any body is read, since only the two
				// POST setter commands consume the body via ReadBuffer.
				if (!ProcessCommand(command, out result, out fileToUpload, out setCommand))
				{
					return ProcessedRequestResult.Unprocessed;
				}

				if (setCommand == SetCommands.SetCfg)
				{
					Log.Info(@"Set cfg");

					string newCfg = sender.ReadBuffer(context);
					Log.Debug(@"new cfg: " + newCfg);

					// A body that does not deserialize yields null here and the client gets
					// "Error" with the error flag; the config and proxy are applied only for a
					// parsed list.
					var cfg1 = ProtocolHelper.Deserialize<VideoStorageCfgList>(newCfg);

					Log.Info(@"Load Config: " + cfg1);

					if (cfg1 != null)
					{
						VideoStorageConfig.Instance.ApplySettings(cfg1);

						VideoManager.Instance.SetNewProxy(cfg1.ProxyConfig);

						sender.SendString(context, "Ok", false);
					}
					else
						sender.SendString(context, "Error", true);

					return ProcessedRequestResult.ProcessedAndClose;
				}

				if (setCommand == SetCommands.RemoveVideoFiles)
				{
					Log.Info(@"Remove video files");

					string files = sender.ReadBuffer(context);
					Log.Debug(@"Files: " + files);

					var list = ProtocolHelper.Deserialize<VideoDevicesList>(files);
					if (list != null)
					{
						Storage.RemoveFilesForDevices(list);

						sender.SendString(context, "Ok", false);
					}
					else
						sender.SendString(context, "Error", true);

					return ProcessedRequestResult.ProcessedAndClose;
				}
				
				// The result is cut to its first 100 characters so large serialized replies do not
				// flood the debug log.
				Log.DebugFormat(@"Command: {0}, result: {1}, file: {2}, setCommand: {3}", command, (result == null || result.Length < 100) ? result : result.Substring(0, 100), fileToUpload, setCommand);

				// Only videodata commands set fileToUpload, and they leave the result string
				// unset, so this branch is checked before the string reply.
				if (!string.IsNullOrEmpty(fileToUpload))
				{
					Log.Info(@"Upload file");
					sender.UploadFile(context, fileToUpload, true);
					return ProcessedRequestResult.ProcessedAndClose;
				}

				Log.Info(@"Send responce");

				sender.SendString(context, result ?? "", false);
			}
			catch (Exception ex)
			{
				// Any exception from parsing, driver lookup, number conversion or encoding ends
				// here, and its message is sent to the client as an error reply.
				Log.ErrorFormat(@"Error process: " + ex.Message, ex);
				sender.SendString(context, ex.Message, true);
			}

			return ProcessedRequestResult.ProcessedAndClose;
		}

		private bool ProcessCommand(string command, out string result, out string fileToUpload, out SetCommands setCommand)
		{
			result = null;
			fileToUpload = null;
			setCommand = SetCommands.None;
			// Only the first CRLF-separated line is examined; the rest of the command text is
			// ignored here.
			string[] res = command.Split(new[] { "\r\n" }, StringSplitOptions.None);

			if (res.Length < 1)
			{
				Log.Info(@"res.Length < 1");
				return false;
			}

			var match = regex.Match(res[0]);
			if (!match.Success)
			{
				Log.Info(@"!match.Success");

				if (res[0] == null)
				{
					Log.Info(@"res[0] = null");
				}
				// The setter commands are matched as exact whole lines; any extra text after them
				// makes the request unrecognized.
				if (res[0] == @"POST /setstorage-0-0-0-0-0")
				{
					setCommand = SetCommands.SetCfg;
					return true;
				}
				if (res[0] == @"POST /removevideofiles")
				{
					setCommand = SetCommands.RemoveVideoFiles;
					return true;
				}

				return false;
			}

			var cmd = match.Result("${command}");
			var time1 = match.Result("${time1}");
			var time2 = match.Result("${time2}");
			var time3 = match.Result("${time3}");
			var time4 = match.Result("${time4}");
			var id = match.Result("${id}");
			IVideoDriver driver = null;

			// Fallback when the greedy command group captured dashes: everything after the first
			// '/' is split on '-', the first five pieces become command and times, and the rest is
			// rejoined as the id. For "GET
			// /videoinfo2-100-10-20-0-11111111-2222-3333-4444-abcdefabcdef" the regex yields
			// command "videoinfo2-100-10-20-0", while the split gives "videoinfo2", times 100, 10,
			// 20, 0 and id "11111111-2222-3333-4444-abcdefabcdef". Fewer than six pieces throws,
			// which OnCommand reports as an error.
			if (cmd.IndexOf("-") > 0)
			{
				Log.Info(@"Bad cmd=" + cmd);

				var first = res[0];
				var index = first.IndexOf('/') + 1;
				first = first.Substring(index, first.Length - index);

				string[] items = first.Split(new[] { '-' });
				cmd = items[0];
				time1 = items[1];
				time2 = items[2];
				time3 = items[3];
				time4 = items[4];
				id = items[5];

				for (int i = 6; i < items.Length; i++)
				{
					id += "-";
					id += items[i];
				}
			}

			switch (cmd)
			{
				case @"videoinfo":
					// The id must parse as a Guid; a malformed id throws FormatException here,
					// which OnCommand turns into an error reply.
					driver = VideoManager.Instance.GetDriver(new Guid(id));
					if (driver == null)
						throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandDriverWasNotFound);
					// videoinfo and videodata pass time1 through FromUnixTime and reduce the
					// result to whole seconds by subtracting a fixed tick offset and dividing by
					// 10,000,000 ticks per second; the "2" variants pass time1 unchanged.
					long timeStamp = (IPCameraUtils.FromUnixTime(Convert.ToUInt32(time1)).Ticks - 621355968000000000L) / 10000000L;
					result = ProcessVideoInfo(timeStamp, Convert.ToUInt32(time2), Convert.ToUInt32(time3), driver);
					break;

				case @"videodata":
					driver = VideoManager.Instance.GetDriver(new Guid(id));
					if (driver == null)
						throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandDriverWasNotFound);
					long timeStamp10 = (IPCameraUtils.FromUnixTime(Convert.ToUInt32(time1)).Ticks - 621355968000000000L) / 10000000L;
					// No result string is set here, so the method returns directly and skips the
					// null-result check below.
					ProcessVideoData(out fileToUpload, timeStamp10, Convert.ToUInt32(time2), Convert.ToUInt32(time3), Convert.ToInt32(time4), driver);
					return true;

				case @"videoinfo2":
					driver = VideoManager.Instance.GetDriver(new Guid(id));
					if (driver == null)
						throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandDriverWasNotFound);
					result = ProcessVideoInfo(Convert.ToUInt32(time1), Convert.ToUInt32(time2), Convert.ToUInt32(time3), driver);
					break;

				case @"videodata2":
					driver = VideoManager.Instance.GetDriver(new Guid(id));
					if (driver == null)
						throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandDriverWasNotFound);
					ProcessVideoData(out fileToUpload, Convert.ToUInt32(time1), Convert.ToUInt32(time2), Convert.ToUInt32(time3), Convert.ToInt32(time4), driver);
					return true;

				case @"deviceinfo":
					driver = VideoManager.Instance.GetDriver(new Guid(id));
					if (driver == null)
						throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandDriverWasNotFound);
					Log.Info(@"deviceinfo: driver=" + driver.GetId());
					result = ProcessDeviceInfo(driver);
					break;

				case @"storagecfg":
					result = ProcessStorageCfg();
					break;

				// The command word is matched exactly as spelled.
				case @"storegelist":
					result = Storage.GetStorageList();
					break;

				default:
					Log.Info(@"Unknown cmd: " + cmd);
					return false;
			}

			// A handled command that produced no text, such as a device whose settings do not
			// convert, becomes an error reply instead of an empty success.
			if (result == null)
				throw new System.Exception(Resources.OldVideoHttpHandler_ProcessCommandAnUnknownError);

			return true;
		}

		/// <summary>
		/// Returns null when the driver's settings cannot be converted, which ProcessCommand turns
		/// into an exception.
		/// </summary>
		private static string ProcessDeviceInfo(IVideoDriver driver)
		{
			VideoConnectionInfo info = ClientCommands.Convert(driver.GetSettings(), driver.GetId());

			if(info == null)
				return null;

			return ProtocolHelper.SerializeObject(info);
		}

		/// <summary>
		/// Replies with the number of matching files and, for each one, its lower-cased extension
		/// without the dot (for example "Clip.MP4" gives "mp4"). The list order is the order the
		/// client later indexes in videodata.
		/// </summary>
		private string ProcessVideoInfo(long timeStamp, long timeDeltaFrom, long timeDeltaTo, IVideoDriver device)
		{
			Log.InfoFormat("Processing video info request: {0},{1}, - {2}, + {3}", timeStamp, IPCameraUtils.FromVideoTime(timeStamp), timeDeltaFrom, timeDeltaTo);

			List<StorageFileInfo> files = GetFileInfoForDateTime(device, timeStamp, timeDeltaFrom, timeDeltaTo);

			VideoCountInfo result = new VideoCountInfo();
			if (files.Count == 0)
				result.result = 0;
			else
			{
				List<String> res = new List<string>(files.Count);
				foreach (var file in files)
				{
					var ext = Path.GetExtension(file.FileName).Substring(1);
					res.Add(ext.ToLower());
				}

				result.result = res.Count;
				result.files = res;
			}
			Log.Info(@"Find files: " + result.result);

			// Stores the list only when the key is new, so a repeated identical query keeps the
			// list that was cached first.
			lock (videoInfoCach)
			{
				VideoInfoCach cach = new VideoInfoCach(timeStamp, timeDeltaFrom, timeDeltaTo, device.GetId());
				List<StorageFileInfo> cachFiles;
				if (!videoInfoCach.TryGetValue(cach, out cachFiles))
				{
					// With more than five entries, one is evicted before adding, so the cache
					// holds at most six; the evicted entry is whichever key the enumerator returns
					// first.
					if (videoInfoCach.Count > 5)
					{
						var en = videoInfoCach.Keys.GetEnumerator();
						en.MoveNext();
						videoInfoCach.Remove(en.Current);
					}
					videoInfoCach.Add(cach, files);
				}
			}

			return ProtocolHelper.SerializeObject(result);
		}

		/// <summary>
		/// Picks file nIndexData from the cached list for this window, or from a fresh lookup on a
		/// miss. It cuts that file's From..To range into a new temp file and hands the path back
		/// for upload.
		/// </summary>
		private void ProcessVideoData(out string fileToUpload, long timeStamp, long timeDeltaFrom, long timeDeltaTo, int nIndexData, IVideoDriver device)
		{
			Log.InfoFormat("Processing video data request: {0},{1}, - {2}, + {3}, {4}", timeStamp, IPCameraUtils.FromVideoTime(timeStamp), timeDeltaFrom, timeDeltaTo, nIndexData);
			VideoSecurityServer.EncoderLog.InfoFormat("Encode from={0}, duration={1}, driver={2}", IPCameraUtils.FromVideoTime(timeStamp), timeDeltaTo - timeDeltaFrom, device);

			List<StorageFileInfo> files;
			VideoInfoCach cach = new VideoInfoCach(timeStamp, timeDeltaFrom, timeDeltaTo, device.GetId());
			lock (videoInfoCach)
			{
				// A hit removes the entry, so each cached list serves one videodata request; a
				// later index for the same window falls back to a fresh storage lookup.
				if (!videoInfoCach.TryGetValue(cach, out files))
				{
					if (videoInfoCach.Count > 5)
					{
						var en = videoInfoCach.Keys.GetEnumerator();
						en.MoveNext();
						videoInfoCach.Remove(en.Current);
					}
					files = GetFileInfoForDateTime(device, timeStamp, timeDeltaFrom, timeDeltaTo);
				}
				else
					videoInfoCach.Remove(cach);
			}

			// The index is zero-based: with three files, 0 to 2 are valid and 3 throws.
			if (files.Count <= nIndexData)
				throw new Exception(Resources.OldVideoHttpHandler_ProcessVideoDataBadFileNumber);

			StorageFileInfo file = files[nIndexData];

			// The temp file goes to the configured encoder folder when one is set, otherwise to
			// the device's storage root named by its lower-cased id, with a new Guid as the file
			// name.
			string path = Path.Combine(string.IsNullOrEmpty(Config.Instance.TmpEncoderPath) ? VideoStorageConfig.Instance.GetRootPath(device.GetId().ToString().ToLower())
					: Config.Instance.TmpEncoderPath, Guid.NewGuid().ToString());

			// CopyPartTo may rewrite path through ref, so the existence check uses the final path;
			// both a false return and a missing file count as failure.
			bool copyPartTo = VideoEncoder.CopyPartTo(file.VideoData, ref path, file.From, file.To);
			if (!File.Exists(path) || !copyPartTo)
				throw new Exception(Resources.OldVideoHttpHandler_ProcessVideoDataWellManagedToProduceMovie);

			Log.InfoFormat(@"Video fragment created {0} sec, {1} KB", (file.To - file.From), new FileInfo(path).Length / 1024.0);

			fileToUpload = path;
		}

		/// <summary>
		/// The window runs from timeStamp minus timeDeltaFrom to timeStamp plus timeDeltaTo
		/// seconds: 12:00:00 with 10 and 20 gives 11:59:50 to 12:00:20.
		/// </summary>
		private static List<StorageFileInfo> GetFileInfoForDateTime(IVideoDriver device, long timeStamp, long timeDeltaFrom, long timeDeltaTo)
		{
			DateTime timeNowTr = IPCameraUtils.FromVideoTime(timeStamp);
			return Storage.Instance.GetFileInfoForDateTime(device,
				timeNowTr.AddSeconds(-timeDeltaFrom), timeNowTr.AddSeconds(timeDeltaTo), true);
		}

		static string ProcessStorageCfg()
		{
			return ProtocolHelper.SerializeObject(VideoStorageConfig.Instance.CfgList);
		}

		private class VideoInfoCach
		{
			public VideoInfoCach(long timeStamp, long timeDeltaFrom, long timeDeltaTo, Guid deviceId)
			{
				TimeStamp = timeStamp;
				TimeDeltaFrom = timeDeltaFrom;
				TimeDeltaTo = timeDeltaTo;
				DeviceId = deviceId;
			}

			private long TimeStamp { get; set; }

			private long TimeDeltaFrom { get; set; }

			private long TimeDeltaTo { get; set; }

			private Guid DeviceId { get; set; }

			/// <summary>
			/// Keys are equal only when all three time values and the device id match.
			/// </summary>
			public override bool Equals(object obj)
			{
				VideoInfoCach cach = obj as VideoInfoCach;
				if (cach == null)
					return false;

				return cach.TimeStamp == TimeStamp
					   && cach.TimeDeltaFrom == TimeDeltaFrom
					   && cach.TimeDeltaTo == TimeDeltaTo
					   && cach.DeviceId == DeviceId;
			}

			public override int GetHashCode()
			{
				// Equal keys give the same sum and share the Guid hash, so the hash agrees with
				// Equals; different windows with the same sum may share a hash but still compare
				// unequal.
				return (TimeStamp + TimeDeltaFrom + TimeDeltaTo).GetHashCode() + DeviceId.GetHashCode();
			}
		}

		private enum SetCommands { None, SetCfg, RemoveVideoFiles }
	}
}
