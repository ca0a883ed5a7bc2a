using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoSecurity.VideoStorage
{
	/// <summary>A part of a recorded file: From and To are seconds from the start of the file.</summary>
	class StorageFileInfo
	{
		public string FileName { get; set; }
		public string VideoData { get; set; }
		public long From { get; set; }
		public long To { get; set; }
	}

	/// <summary>The catalogue of the files recorded by each camera; camera ids are compared ignoring case.</summary>
	class Storage
	{
		public static readonly Storage Instance = new Storage();

		class RecordedFile
		{
			public string Path;
			public DateTime Start;
			public DateTime? End;
		}

		readonly Dictionary<string, List<RecordedFile>> files = new Dictionary<string, List<RecordedFile>>(StringComparer.OrdinalIgnoreCase);

		public string DirToDelete { get; set; }

		List<RecordedFile> FilesOf(string id)
		{
			List<RecordedFile> list;
			if(!files.TryGetValue(id, out list))
			{
				files[id] = list = new List<RecordedFile>();
			}
			return list;
		}

		public void MarkNewFile(string id, string file, DateTime start)
		{
			lock(files)
			{
				FilesOf(id).Add(new RecordedFile { Path = file, Start = start });
			}
		}

		/// <summary>Closes the file being recorded; false when there is none or it holds no video.</summary>
		public bool CloseCurrentFile(string id, IVideoDriver driver)
		{
			RecordedFile current;
			lock(files)
			{
				current = FilesOf(id).LastOrDefault(f => f.End == null);
				if(current == null)
					return false;
				current.End = DateTime.Now;
			}
			return driver.GetEncodingTime(current.Path) > 0;
		}

		public List<StorageFileInfo> GetFileInfoForDateTime(IVideoDriver driver, DateTime from, DateTime to, bool withCurrentFile)
		{
			var now = DateTime.Now;
			lock(files)
			{
				return FilesOf(driver.GetId().ToString())
					.Where(f => (f.End != null || withCurrentFile) && f.Start < to && (f.End ?? now) > from)
					.Select(f => new StorageFileInfo
					{
						FileName = Path.GetFileName(f.Path),
						VideoData = f.Path,
						From = (long)Math.Max(0, (from - f.Start).TotalSeconds),
						To = (long)((to < (f.End ?? now) ? to : (f.End ?? now)) - f.Start).TotalSeconds
					}).ToList();
			}
		}

		/// <summary>Drops the files that are no longer on disk.</summary>
		public void Cleanup()
		{
			lock(files)
			{
				foreach(var list in files.Values)
				{
					list.RemoveAll(f => !File.Exists(f.Path));
				}
			}
		}

		/// <summary>Deletes the closed files of the listed cameras.</summary>
		public static void RemoveFilesForDevices(VideoDevicesList list)
		{
			lock(Instance.files)
			{
				foreach(var id in list.Devices)
				{
					foreach(var file in Instance.FilesOf(id).Where(f => f.End != null))
					{
						File.Delete(file.Path);
					}
					Instance.FilesOf(id).RemoveAll(f => f.End != null);
				}
			}
		}

		/// <summary>The storage folders in use, as XML.</summary>
		public static string GetStorageList()
		{
			return ProtocolHelper.SerializeObject(VideoStorageConfig.Instance.CfgList.Devices.Select(d => d.StoragePath).Distinct().ToList());
		}
	}
}
