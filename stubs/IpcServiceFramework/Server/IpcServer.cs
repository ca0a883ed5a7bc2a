// Stand-in for the server side of the IPC framework: hosts services over TCP or a named pipe, answers each request
// with the same id and pushes events to the connections that subscribed to them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.Interfaces;
using IpcServiceFramework.IO;
using IpcServiceFramework.Serializer;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.Server
{
	public abstract class IpcServer : IpcCommunicator<IIpcService>, IDisposable
	{
		/// <summary>Method name of the request a client sends to receive an event (its one argument: the event name).</summary>
		public const string SubscribeMethodName = "SubscribeForEvent";

		private readonly IpcCommunicatorOptions _options;
		private readonly ILogger _logger;
		private readonly Dictionary<string, object> _services = new Dictionary<string, object>();
		private readonly ConcurrentDictionary<string, ConcurrentBag<Connection>> _subscribers = new ConcurrentDictionary<string, ConcurrentBag<Connection>>();
		private readonly ConcurrentBag<Connection> _connections = new ConcurrentBag<Connection>();
		private readonly CancellationTokenSource _stop = new CancellationTokenSource();

		protected IpcServer(IpcCommunicatorOptions options, ILogger logger)
		{
			_options = options;
			_logger = logger;
		}

		/// <summary>Serves <paramref name="service"/> under the short interface name, as clients name it.</summary>
		public IpcServer AddService<TInterface>(TInterface service)
		{
			_services[typeof(TInterface).Name] = service;
			return this;
		}

		protected abstract Task<IpcStreamWrapper> AcceptAsync(CancellationToken stoppingToken);

		protected abstract void StopListening();

		/// <summary>Starts accepting connections in the background.</summary>
		public IpcServer Start()
		{
			Task.Run(() => ExecuteAsync(_stop.Token));
			return this;
		}

		public override async Task ExecuteAsync(CancellationToken stoppingToken)
		{
			while (!stoppingToken.IsCancellationRequested)
			{
				IpcStreamWrapper wrapper;
				try
				{
					wrapper = await AcceptAsync(stoppingToken).ConfigureAwait(false);
				}
				catch (Exception e)
				{
					if (!stoppingToken.IsCancellationRequested)
						_logger.LogError(e, "Accept failed");
					return;
				}
				var connection = new Connection(wrapper, _options);
				_connections.Add(connection);
				_ = Task.Run(() => ServeAsync(connection, stoppingToken));
			}
		}

		/// <summary>Sends the event to every connection that subscribed to <paramref name="eventName"/>.</summary>
		public async Task PublishAsync(string eventName, object argument)
		{
			if (!_subscribers.TryGetValue(eventName, out var connections))
				return;
			var request = new IpcRequest
			{
				Id = Guid.NewGuid(),
				MethodName = eventName,
				Arguments = { argument },
				ParameterTypes = { argument?.GetType() ?? typeof(object) }
			};
			foreach (var connection in connections)
				await connection.SendAsync(request, _logger).ConfigureAwait(false);
		}

		private async Task ServeAsync(Connection connection, CancellationToken stoppingToken)
		{
			using (connection.Wrapper)
			{
				try
				{
					while (!stoppingToken.IsCancellationRequested)
					{
						var record = await new IpcReader(connection.Stream, _options.Serializer, _logger).ReadIpcRecordAsync(stoppingToken).ConfigureAwait(false);
						if (!(record is IpcRequest request))
							continue;
						if (request.MethodName == SubscribeMethodName)
						{
							// Registered before the next request is read, so replies to later requests follow it.
							_subscribers.GetOrAdd((string)request.Arguments.First(), _ => new ConcurrentBag<Connection>()).Add(connection);
							await connection.SendAsync(new IpcResponse { Id = request.Id, Status = IpcStatus.Ok, DataType = typeof(void) }, _logger).ConfigureAwait(false);
							continue;
						}
						_ = Task.Run(async () => await connection.SendAsync(await InvokeAsync(request).ConfigureAwait(false), _logger).ConfigureAwait(false));
					}
				}
				catch (Exception e)
				{
					_logger.LogDebug($"Connection ended: {e.Message}");
				}
			}
		}

		private async Task<IpcResponse> InvokeAsync(IpcRequest request)
		{
			var response = new IpcResponse { Id = request.Id };
			if (!_services.TryGetValue(request.ServiceName ?? "", out var service))
				return Fault(response, IpcStatus.BadRequest, $"Service '{request.ServiceName}' not found.");
			var method = GetUnambiguousMethod(request, service);
			if (method == null)
				return Fault(response, IpcStatus.BadRequest, $"Method '{request.MethodName}' not found on '{request.ServiceName}'.");
			var parameters = method.GetParameters();
			var args = new object[parameters.Length];
			for (var i = 0; i < args.Length; i++)
			{
				if (!_options.ValueConverter.TryConvert(request.Arguments.ElementAtOrDefault(i), parameters[i].ParameterType, out args[i]))
					return Fault(response, IpcStatus.BadRequest, $"Cannot convert argument '{parameters[i].Name}'.");
			}
			try
			{
				var result = method.Invoke(service, args);
				response.DataType = method.ReturnType;
				if (result is Task task)
				{
					await task.ConfigureAwait(false);
					response.DataType = method.ReturnType.IsGenericType ? method.ReturnType.GetGenericArguments()[0] : typeof(void);
					result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
				}
				response.Data = result;
				response.Status = IpcStatus.Ok;
				return response;
			}
			catch (Exception e)
			{
				return Fault(response, IpcStatus.InternalServerError, ((e as TargetInvocationException)?.InnerException ?? e).Message);
			}
		}

		private static IpcResponse Fault(IpcResponse response, IpcStatus status, string message)
		{
			response.Status = status;
			response.Data = message;
			response.DataType = typeof(string);
			return response;
		}

		/// <summary>The method named by the request, matched on the parameter types when the request gives them.</summary>
		protected override MethodInfo GetUnambiguousMethod(IpcRequest request, object service)
		{
			var methods = service.GetType().GetMethods().Where(m => m.Name == request.MethodName).ToList();
			if (request.ParameterTypes != null && request.ParameterTypes.Count > 0)
				methods = methods.Where(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(request.ParameterTypes)).ToList();
			else
				methods = methods.Where(m => m.GetParameters().Length == (request.Arguments?.Count ?? 0)).ToList();
			return methods.Count == 1 ? methods[0] : null;
		}

		public void Dispose()
		{
			_stop.Cancel();
			StopListening();
			foreach (var connection in _connections)
				connection.Wrapper.Dispose();
		}

		private sealed class Connection
		{
			private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);
			private readonly IpcCommunicatorOptions _options;

			public Connection(IpcStreamWrapper wrapper, IpcCommunicatorOptions options)
			{
				Wrapper = wrapper;
				_options = options;
				Stream = options.StreamTranslator != null ? options.StreamTranslator(wrapper.Stream) : wrapper.Stream;
			}

			public IpcStreamWrapper Wrapper { get; }
			public Stream Stream { get; }

			public async Task SendAsync(IpcRecord record, ILogger logger)
			{
				await _writeLock.WaitAsync().ConfigureAwait(false);
				try
				{
					await new IpcWriter(Stream, _options.Serializer).WriteAsync(record, logger, CancellationToken.None).ConfigureAwait(false);
				}
				catch (Exception e)
				{
					logger.LogDebug($"Send failed: {e.Message}");
				}
				finally
				{
					_writeLock.Release();
				}
			}
		}
	}

	/// <summary>Server on a TCP port; port 0 picks a free one, see <see cref="Port"/>.</summary>
	public class TcpIpcServer : IpcServer
	{
		private readonly TcpListener _listener;

		public TcpIpcServer(IPAddress ip, int port, IpcCommunicatorOptions options, ILogger logger) : base(options, logger)
		{
			_listener = new TcpListener(ip, port);
			_listener.Start();
		}

		public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

		protected override async Task<IpcStreamWrapper> AcceptAsync(CancellationToken stoppingToken)
		{
			var client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
			return new IpcStreamWrapper(client.GetStream(), client);
		}

		protected override void StopListening() => _listener.Stop();
	}

	/// <summary>Server on a named pipe, one pipe instance per connection.</summary>
	public class NamedPipeIpcServer : IpcServer
	{
		private readonly string _pipeName;
		private NamedPipeServerStream _waiting;

		public NamedPipeIpcServer(string pipeName, IpcCommunicatorOptions options, ILogger logger) : base(options, logger)
		{
			_pipeName = pipeName;
		}

		protected override async Task<IpcStreamWrapper> AcceptAsync(CancellationToken stoppingToken)
		{
			var pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
				PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
			_waiting = pipe;
			await pipe.WaitForConnectionAsync(stoppingToken).ConfigureAwait(false);
			return new IpcStreamWrapper(pipe, null);
		}

		protected override void StopListening() => _waiting?.Dispose();
	}
}
