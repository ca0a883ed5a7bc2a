using IpcServiceFramework.Serializer;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// IPC client options.
	/// </summary>
	public class IpcClientOptions : IpcCommunicatorOptions
	{
		/// <summary>
		/// Connection timeout.
		/// </summary>
		public int ConnectionTimeout { get; set; } = 100;

		/// <summary>
		/// Request timeout.
		/// </summary>
		public int RequestTimeout { get; set; } = 100;

		/// <summary>
		/// Request step.
		/// </summary>
		public int RequestStep { get; set; } = 10;
	}
}
