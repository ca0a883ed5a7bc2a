/*
 * Connects the IPC client through a named pipe on this machine. Once the connected pipe is
 * returned, the shared stream logic of StreamIpcClient takes over.
 */
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.IO;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// IPC client over a named pipe on this machine.
	/// </summary>
	public class NamedPipeIpcClient : StreamIpcClient
	{
		private readonly NamedPipeIpcClientOptions _options;

		public NamedPipeIpcClient(NamedPipeIpcClientOptions options, ILogger logger) : base(options, logger)
		{
			_options = options;
		}

		protected override async Task<IpcStreamWrapper> ConnectToServerAsync(CancellationToken stoppingToken)
		{
			// The server name "." means the local machine. Asynchronous mode lets reads and writes
			// be awaited.
			var pipe = new NamedPipeClientStream(".", _options.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
			// Waits up to the configured timeout, or until cancellation, for the server pipe.
			await pipe.ConnectAsync(_options.ConnectionTimeout, stoppingToken).ConfigureAwait(false);
			return new IpcStreamWrapper(pipe, null);
		}
	}
}
