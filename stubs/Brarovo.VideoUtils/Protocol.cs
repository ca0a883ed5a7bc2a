// Stands in for Brarovo.VideoUtils.Protocol: the settings and answer types of the video protocol, sent as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Brarovo.VideoUtils.Protocol
{
	public static class ProtocolHelper
	{
		public static string SerializeObject(object value)
		{
			using(var writer = new Utf8StringWriter())
			{
				new XmlSerializer(value.GetType()).Serialize(writer, value);
				return writer.ToString();
			}
		}

		/// <summary>The text is sent as UTF-8, so the XML says so.</summary>
		class Utf8StringWriter : StringWriter
		{
			public override Encoding Encoding
			{
				get { return Encoding.UTF8; }
			}
		}

		/// <summary>The object read from the XML text, or null when the text is not such an object.</summary>
		public static T Deserialize<T>(string xml) where T : class
		{
			try
			{
				using(var reader = new StringReader(xml))
				{
					return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
				}
			}
			catch(InvalidOperationException)
			{
				return null;
			}
		}
	}

	public class VideoStorageCfgList
	{
		public List<VideoStorageCfg> Devices { get; set; } = new List<VideoStorageCfg>();
		public ProxyConfig ProxyConfig { get; set; }
		public NotificationConfig Notification { get; set; } = new NotificationConfig();
	}

	public class VideoStorageCfg
	{
		public string Id { get; set; }
		public string StoragePath { get; set; }
		/// <summary>Minutes of video per file.</summary>
		public int FileSaveTime { get; set; }
	}

	public class ProxyConfig
	{
	}

	public class NotificationConfig
	{
		public bool NotifyErrorByEmail { get; set; }
		public bool NotifyErrorByHttp { get; set; }
		public string NotifyByHttpUrl { get; set; }
		/// <summary>At most one error message per this many days.</summary>
		public double EmailErrorByDay { get; set; }
		public bool NotifyCameraWorkingByEmail { get; set; }
		public double EmailCameraWorkingByDay { get; set; }
		/// <summary>Addresses for camera restart messages, separated by ';' or ','.</summary>
		public string NotyfyRestartTo { get; set; }
		/// <summary>Addresses for error and camera messages, separated by ';' or ','.</summary>
		public string EmailTo { get; set; }
		public string EmailFrom { get; set; }
		public string EmailSubject { get; set; }
		public string SmtpServer { get; set; }
		public int SmtpPort { get; set; } = 25;
		public bool SmtpSsl { get; set; }
		public string SmtpLogin { get; set; }
		public string SmtpPassword { get; set; }
	}

	public class VideoDevicesList
	{
		public List<string> Devices { get; set; } = new List<string>();
	}

	public class VideoCountInfo
	{
		public int result;
		public List<string> files;
	}

	public class VideoConnectionInfo
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string DriverName { get; set; }
		public string CameraIP { get; set; }
		public string ModelName { get; set; }
	}

	public static class ClientCommands
	{
		/// <summary>Connection data of an IP camera; null for any other device.</summary>
		public static VideoConnectionInfo Convert(DeviceSettings settings, Guid id)
		{
			var ip = settings as IPCameraSettings;
			if(ip == null)
				return null;
			return new VideoConnectionInfo { Id = id, Name = ip.friendlyName, DriverName = ip.DriverName, CameraIP = ip.CameraIP, ModelName = ip.ModelName };
		}
	}
}
