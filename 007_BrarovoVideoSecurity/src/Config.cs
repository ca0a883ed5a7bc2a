using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Brarovo.VideoUtils;
using Brarovo.VideoUtils.Protocol;

namespace Brarovo.VideoSecurity
{
	/// <summary>The service settings, read from and saved to one XML file.</summary>
	public class Config
	{
		public static Config Instance { get; private set; } = new Config();

		static string fileName;

		/// <summary>Address and port the old video HTTP protocol is served on.</summary>
		public string ListenAddress { get; set; } = "127.0.0.1";
		public int Port { get; set; } = 8090;

		/// <summary>Seconds a camera clock may be off before it is set; none: the clock is left alone.</summary>
		public double? SynchronizeAccuracyTime { get; set; }
		public bool? DeleteTmpDir { get; set; }
		/// <summary>Folder for cut video parts; empty: the camera's storage folder.</summary>
		public string TmpEncoderPath { get; set; }

		[XmlArrayItem("IPCamera", typeof(IPCameraSettings)), XmlArrayItem("AnalogCamera", typeof(VideoDriverSettings))]
		public List<DeviceSettings> Cameras { get; set; } = new List<DeviceSettings>();

		public VideoStorageCfgList Storage { get; set; } = new VideoStorageCfgList();

		public static void Load(string file)
		{
			using(var reader = File.OpenText(file))
			{
				Instance = (Config)new XmlSerializer(typeof(Config)).Deserialize(reader);
			}
			fileName = file;
		}

		public static void Save()
		{
			if(fileName == null)
				return;
			using(var writer = File.CreateText(fileName))
			{
				new XmlSerializer(typeof(Config)).Serialize(writer, Instance);
			}
		}
	}
}
