using System;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.IO;
using IpcServiceFramework.Server;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// Client over one shared stream opened by <see cref="Init"/>; the transports only connect.
	/// </summary>
	public abstract class StreamIpcClient : IpcClient
	{
		private readonly IpcClientOptions _options;
		private readonly ILogger _logger;

		protected StreamIpcClient(IpcClientOptions options, ILogger logger) : base(options, logger)
		{
			_options = options;
			_logger = logger;
		}

		public override async Task Init(CancellationToken stoppingToken)
		{
			var connection = await ConnectToServerAsync(stoppingToken).ConfigureAwait(false);
			streamWrapper = _options.StreamTranslator == null ? connection : new IpcStreamWrapper(_options.StreamTranslator(connection.Stream), connection);
		}

		/// <summary>
		/// Registers the handler and asks the server for the event. The handler is registered as an
		/// <see cref="Action{Object}"/>, the form the read loop calls with the converted argument.
		/// </summary>
		public override Task SubscribeForEvent<TInterface, T>(string eventName, Action<T> handler, CancellationToken stoppingToken = default)
		{
			RegisterHandler<object>(eventName, argument => handler((T)argument));
			var request = new IpcRequest
			{
				Id = Guid.NewGuid(),
				ServiceName = typeof(TInterface).Name,
				MethodName = IpcServer.SubscribeMethodName,
				Arguments = { eventName },
				ParameterTypes = { typeof(string) }
			};
			return WaitAndProcessAsync((stream, token) => new IpcWriter(stream, _options.Serializer).WriteAsync(request, _logger, token), stoppingToken);
		}
	}
}
