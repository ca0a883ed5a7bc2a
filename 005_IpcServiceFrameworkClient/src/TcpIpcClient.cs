/*
 * Connects the IPC client over TCP to the configured address and port. It fails if the connection
 * is not made within the timeout. When SSL is enabled, it authenticates the stream as a client
 * before returning it, together with the TcpClient, to the base class.
 */
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Exceptions;
using IpcServiceFramework.IO;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// IPC client over TCP, optionally with SSL.
	/// </summary>
	public class TcpIpcClient : StreamIpcClient
	{
		private readonly TcpIpcClientOptions _options;

		public TcpIpcClient(TcpIpcClientOptions options, ILogger logger) : base(options, logger)
		{
			_options = options;
		}

		protected override async Task<IpcStreamWrapper> ConnectToServerAsync(CancellationToken stoppingToken)
		{
			var client = new TcpClient();
			var connect = client.ConnectAsync(_options.ServerIp, _options.ServerPort);
			// Races the connect against a delay. If the delay finishes first, including when
			// stoppingToken cancels it, the client is closed and an IpcCommunicationException is
			// thrown.
			if (await Task.WhenAny(connect, Task.Delay(_options.ConnectionTimeout, stoppingToken)).ConfigureAwait(false) != connect)
			{
				client.Close();
				throw new IpcCommunicationException($"Connection to {_options.ServerIp}:{_options.ServerPort} timed out.");
			}
			// WhenAny does not throw, so awaiting connect again surfaces any connection failure.
			await connect.ConfigureAwait(false);

			Stream stream = client.GetStream();
			if (_options.EnableSsl)
			{
				var ssl = new SslStream(stream, false, _options.SslValidationCallback);
				// The name the server certificate is checked against falls back to the IP address
				// as text when no identity is configured.
				await ssl.AuthenticateAsClientAsync(_options.SslServerIdentity ?? _options.ServerIp.ToString()).ConfigureAwait(false);
				stream = ssl;
			}
			return new IpcStreamWrapper(stream, client);
		}
	}
}
