/*
 * Runs an IIpcClient under the generic host. On start it initializes the client and then runs its
 * receive loop until the stopping token fires. Disposing the service disposes the client.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Client
{
	public sealed class IpcClientBackgroundService : BackgroundService
	{
		private readonly IIpcClient _client;
		private readonly ILogger<IpcClientBackgroundService> _logger;

		public IpcClientBackgroundService(IIpcClient client, ILogger<IpcClientBackgroundService> logger)
		{
			_client = client;
			_logger = logger;
		}

		public override void Dispose()
		{
			_client.Dispose();
			base.Dispose();
			_logger.LogInformation("IPC background service disposed.");
		}

		protected override Task ExecuteAsync(CancellationToken stoppingToken)
		{
			// Blocks until Init completes, so the connection exists before the loop reads from it.
			// Failures surface as AggregateException.
			Task.WaitAll(_client.Init(stoppingToken));
			return Task.WhenAll(_client.ExecuteAsync(stoppingToken));
		}
	}
}
