namespace Brarovo.VideoSecurity.VideoProtocol.VideoInfo
{
	/// <summary>Versions named in notification messages: this service's and that of the front it serves.</summary>
	public class VersionInfo
	{
		public string VideoVersion { get; set; }
		public string BraratroVersion { get; set; }
	}

	static class VersionHelper
	{
		public static string GetVideoVersion(VersionInfo info)
		{
			return info.VideoVersion ?? string.Empty;
		}

		public static string GetBraratroVersion(VersionInfo info)
		{
			return info.BraratroVersion ?? string.Empty;
		}
	}
}
