using System.Net;
using System.Net.Security;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// TCP IPC client options.
	/// </summary>
	public class TcpIpcClientOptions : IpcClientOptions
	{
		/// <summary>
		/// Sever IP address. <see cref="IPAddress.Loopback"/> by default.
		/// </summary>
		public IPAddress ServerIp { get; set; } = IPAddress.Loopback;

		/// <summary>
		/// Sever IP port.
		/// 11843 by default.
		/// </summary>
		public int ServerPort { get; set; } = 11843;

		/// <summary>
		/// Use SSL encryption.
		/// </summary>
		public bool EnableSsl { get; set; }

		/// <summary>
		/// Use identity of server on SSL connection.
		/// </summary>
		public string SslServerIdentity { get; set; }

		/// <summary>
		/// SSL Certificate validation callback.
		/// </summary>
		public RemoteCertificateValidationCallback SslValidationCallback { get; set; }
	}
}
