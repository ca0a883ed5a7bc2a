/*
 * Reads and writes the storage section of Config directly, so there is no separate copy to go
 * stale.
 */
using System;
using System.Linq;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoSecurity.VideoStorage
{
	/// <summary>The storage and notification part of the settings (Config.Storage).</summary>
	class VideoStorageConfig
	{
		public static readonly VideoStorageConfig Instance = new VideoStorageConfig();

		public VideoStorageCfgList CfgList
		{
			get { return Config.Instance.Storage; }
		}

		public void ApplySettings(VideoStorageCfgList cfg)
		{
			// Saving writes the whole settings file and does nothing unless one was loaded.
			Config.Instance.Storage = cfg;
			Config.Save();
		}

		public VideoStorageCfg GetDeviceInfo(string id)
		{
			return CfgList.Devices.FirstOrDefault(d => string.Equals(d.Id, id, StringComparison.OrdinalIgnoreCase));
		}

		public string GetRootPath(string id)
		{
			return GetDeviceInfo(id).StoragePath;
		}
	}
}
