/*
 * Abstract IPC client with two ways to call a server. InvokeAsync overloads write the request onto
 * the long-lived streamWrapper. They then poll responseDict, which ExecuteAsync fills as it reads
 * records from that same stream; incoming requests instead go to handlers registered by event
 * name. InvokeImmediateAsync overloads skip the shared stream: each opens its own connection
 * through ConnectToServerAsync, writes the request and reads exactly one response. Derived classes
 * must assign streamWrapper before ExecuteAsync or any InvokeAsync runs. Expression overloads turn
 * a lambda into an IpcRequest by calling it on a DispatchProxy that only records the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.Data.Exceptions;
using IpcServiceFramework.Extensions;
using IpcServiceFramework.Interfaces;
using IpcServiceFramework.IO;

namespace IpcServiceFramework.Client
{
	/// <summary>
	/// Abstract IPC client.
	/// </summary>
	public abstract class IpcClient : IpcCommunicator<IIpcService>, IIpcClient
	{
		private ILogger _logger;
		private IpcClientOptions _ipcOptions;
		/// <summary>
		/// The shared connection, set by the derived class and disposed in Dispose.
		/// </summary>
		protected IpcStreamWrapper streamWrapper;
		private bool disposed;
		/// <summary>
		/// Milliseconds slept between two checks of responseDict while waiting for a response.
		/// </summary>
		private readonly int connectionRetryStep;
		/// <summary>
		/// Default number of checks when a call gives no timeout of its own.
		/// </summary>
		private readonly int connectionRetryCount;
		/// <summary>
		/// Handlers per event name, stored as object because their delegate types differ;
		/// InvokeActions sorts them out by type.
		/// </summary>
		private readonly Dictionary<string, List<object>> eventHandlers = new Dictionary<string, List<object>>();

		protected IpcClient(IpcClientOptions options, ILogger logger)
		{
			_ipcOptions = options;
			_logger = logger;
			connectionRetryStep = options.RequestStep;
			// Integer division: the defaults 100 / 10 give 10 checks, while 25 / 10 gives 2. A
			// RequestStep of zero throws DivideByZeroException.
			connectionRetryCount = options.RequestTimeout / options.RequestStep;
		}

		public abstract Task Init(CancellationToken stoppingToken);

		/// <summary>
		/// Reads one record per pass with a fresh IpcReader over the shared stream. Any exception,
		/// including cancellation during the read, is logged and ends the loop for good; nothing
		/// reconnects.
		/// </summary>
		public override async Task ExecuteAsync(CancellationToken stoppingToken)
		{
			while (!stoppingToken.IsCancellationRequested)
			{
				using (var reader = new IpcReader(streamWrapper.Stream, _ipcOptions.Serializer, _logger))
				{
					using (_logger.BeginScope(new Dictionary<string, object>
					{
						{"threadId", Thread.CurrentThread.ManagedThreadId}
					}))
					{
						try
						{
							var ipcRecord = await reader.ReadIpcRecordAsync(stoppingToken).ConfigureAwait(false);

							if (ipcRecord is IpcResponse ipcResponse)
							{
								// Filed by request Id for GetResponseAsync(Guid) to find. A second
								// record with the same Id overwrites the first.
								responseDict[ipcRecord.Id] = ipcResponse;
								continue;
							}


							if (ipcRecord is IpcRequest ipcRequest)
							{
								// Only the first argument and first parameter type are forwarded.
								// An empty list makes First() throw, which the catch turns into
								// the end of the loop.
								InvokeActions(ipcRequest.MethodName, ipcRequest.Arguments.First(), ipcRequest.ParameterTypes.First());
							}
						}
						catch (Exception e)
						{
							_logger.LogError(e, "Error on server communication");
							break;
						}
					}
				}
			}
		}

		public abstract Task SubscribeForEvent<TInterface, T>(string eventName, Action<T> handler, CancellationToken stoppingToken = default);

		/// <summary>
		/// Hands the shared stream to the callback; streamWrapper must already be set.
		/// </summary>
		protected async Task WaitAndProcessAsync(Func<Stream, CancellationToken, Task> process, CancellationToken stoppingToken)
		{
			if (process == null) throw new ArgumentNullException(nameof(process));

			await process(streamWrapper.Stream, stoppingToken).ConfigureAwait(false);
		}

		protected abstract Task<IpcStreamWrapper> ConnectToServerAsync(CancellationToken stoppingToken);
		
		/// <summary>
		/// Invokes action expression on the server and waits for response.
		/// </summary>
		/// <param name="exp">Expression to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		public async Task InvokeAsync<TInterface>(Expression<Action<TInterface>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			// IpcProxy.Invoke stores the called method and arguments in LastInvocation and does no
			// work. GetRequest receives that proxy to build the request.
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface>>());
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			// The response only arrives if ExecuteAsync is running on the shared stream. Otherwise
			// polling runs out and IpcCommunicationException is thrown.
			await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);

		}

		/// <summary>
		/// Invokes function which returns value type expression on the server and waits for response.
		/// </summary>
		/// <param name="exp">Expression to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		/// <typeparam name="TResult">Returned type.</typeparam>
		public async Task<TResult> InvokeAsync<TInterface, TResult>(Expression<Func<TInterface, TResult>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			// The TResult proxy returns default(TResult) instead of null, so a call to a method
			// with a value-type return still yields a value of its type.
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface, TResult>>());
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			var response = await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
			if (response.DataType == null) throw new IpcFaultException(response.Status, $"Response DataType is null");
			// The data is converted to the type the server reported, then cast to TResult. A
			// reported type that differs from TResult fails at the cast with InvalidCastException.
			if (!_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
				throw new IpcSerializationException($"Unable to convert returned value to '{response.DataType.Name}'.");
			return (TResult)result;
		}


		/// <summary>
		/// Invokes async action expression on the server and waits for response.
		/// </summary>
		/// <param name="exp">Expression to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		public async Task InvokeAsync<TInterface>(Expression<Func<TInterface, Task>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface>>());
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
		}


		/// <summary>
		/// Invokes async function which returns value type expression on the server and waits for response.
		/// </summary>
		/// <param name="exp">Expression to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		/// <typeparam name="TResult">Returned type.</typeparam>
		public async Task<TResult> InvokeAsync<TInterface, TResult>(Expression<Func<TInterface, Task<TResult>>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			// Here TResult of the proxy is Task<TResult>, so the recording call returns a null
			// task; only LastInvocation matters.
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface, Task<TResult>>>());
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			var response = await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
			if (response.DataType == null) throw new IpcFaultException(response.Status, $"Response DataType is null");
			if (!_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
				throw new IpcSerializationException($"Unable to convert returned value to '{response.DataType.Name}'.");
			return (TResult)result;
		}


		/// <summary>
		/// Invokes action expression on the server and don't wait for response.
		/// </summary>
		/// <param name="exp">Expression to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		public async Task InvokeImmediateAsync<TInterface>(Expression<Action<TInterface>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface>>());
			// Goes through a dedicated connection rather than the shared stream and the polling
			// path.
			await GetResponseAsync(request, stoppingToken).ConfigureAwait(false);
		}

		public async Task InvokeImmediateAsync<TInterface>(IpcRequest request, int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			await GetResponseAsync(request, stoppingToken).ConfigureAwait(false);
		}

		public async Task<TResult> InvokeImmediateAsync<TInterface, TResult>(Expression<Func<TInterface, TResult>> exp,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			var request = exp.GetRequest(DispatchProxy.Create<TInterface, IpcProxy<TInterface, TResult>>());
			_logger.LogDebug($"Requested method {request.ServiceName} - {request.MethodName} with id {request.Id}");
			var response = await GetResponseAsync(request, stoppingToken).ConfigureAwait(false);

			// Both a missing response and a failed status are turned into the exception built by
			// CreateFaultException.
			if (response == null || !response.Succeed())
			{
				throw response.CreateFaultException(_ipcOptions.ValueConverter);
			}

			if (response.DataType == null)
				throw new IpcFaultException(response.Status, $"Response DataType is null");
			if (!_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
				throw new IpcSerializationException($"Unable to convert returned value to '{response.DataType.Name}'.");
			// A void result with no data yields default(TResult).
			if (response.DataType == typeof(void) && response.Data == null)
				return default;
			return (TResult)result;
		}



		public async Task<TResult> InvokeImmediateAsync<TInterface, TResult>(IpcRequest request, int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			_logger.LogDebug($"Requested method {request.ServiceName} - {request.MethodName} with id {request.Id}");
			var response = await GetResponseAsync(request, stoppingToken).ConfigureAwait(false);

			if (response == null || !response.Succeed())
			{
				throw response.CreateFaultException(_ipcOptions.ValueConverter);
			}

			// Data without a type cannot be converted, so it is rejected.
			if (response.DataType == null && response.Data != null)
			{
				throw new ArgumentNullException(nameof(response.DataType));
			}

			// No type and no data, as from a method with no result, gives default(TResult), for
			// example 0 for int or null for a reference type.
			if (response.DataType == null && response.Data == null)
				return default;

			if (!_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
				throw new IpcSerializationException($"Unable to convert returned value to '{typeof(TResult).Name}'.");
			if (response.DataType == typeof(void) && response.Data == null)
				return default;
			return (TResult)result;
		}



		/// <summary>
		/// Invokes function which returns value type expression on the server and waits for response.
		/// </summary>
		/// <param name="request">Request to invoke.</param>
		/// <param name="stoppingToken"><see cref="CancellationToken"/>.</param>
		/// <typeparam name="TInterface">Target interface type.</typeparam>
		/// <typeparam name="TResult">Returned type.</typeparam>
		public async Task<TResult> InvokeAsync<TInterface, TResult>(IpcRequest request,
			int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			// Same path as the expression overloads, for a request that was already built, as
			// IpcClientProxy does.
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);

			var response = await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
			if (response.DataType == null) throw new IpcFaultException(response.Status, $"Response DataType is null");
			if (_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
			{
				// The void check comes after a successful conversion, so a void reply with null
				// data returns default.
				if (response.DataType == typeof(void) && response.Data == null)
					return default;
				return (TResult)result;
			}
			throw new IpcSerializationException($"Unable to convert returned value to '{response.DataType.Name}'.");
		}

		public async Task InvokeAsync(IpcRequest request, int? connectionTimeoutMilliseconds, CancellationToken stoppingToken = default(CancellationToken))
		{
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			// The response is fetched only so that a failed status raises its fault exception; its
			// data is ignored.
			var response = await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
		}

		public async Task<TResult> InvokeAsync<TResult>(IpcRequest request, int? connectionTimeoutMilliseconds,
			CancellationToken stoppingToken = default(CancellationToken))
		{
			await SendRequestAsync(request, stoppingToken).ConfigureAwait(false);
			var response = await GetResponseAsync(request.Id, connectionTimeoutMilliseconds, stoppingToken).ConfigureAwait(false);
			if (response.DataType == null) throw new IpcFaultException(response.Status, $"Response DataType is null");
			if (_ipcOptions.ValueConverter.TryConvert(response.Data, response.DataType, out var result))
			{
				if (response.DataType == typeof(void) && response.Data == null)
					return default;
				return (TResult)result;
			}

			throw new IpcSerializationException($"Unable to convert returned value to '{response.DataType.Name}'.");
		}
		
		
		/// <summary>
		/// Opens a new connection per call. The writer and reader share one stream, wrapped by
		/// StreamTranslator if one is set, and everything is disposed after the single reply. The
		/// result can be null, hence the ?. in the log line.
		/// </summary>
		private async Task<IpcResponse> GetResponseAsync(IpcRequest request, CancellationToken stoppingToken)
		{

			using (var client = await ConnectToServerAsync(stoppingToken).ConfigureAwait(false))
			{
				// A StreamTranslator receives the raw connection stream and may return a wrapping
				// stream. Writer and reader then both use that returned stream.
				using (var innerStream = _ipcOptions.StreamTranslator != null ? _ipcOptions.StreamTranslator(client.Stream) : client.Stream)
				{
					using (var writer = new IpcWriter(innerStream, _ipcOptions.Serializer))
					{
						using (var reader = new IpcReader(innerStream, _ipcOptions.Serializer, _logger))
						{
							await writer.WriteAsync(request, _logger, stoppingToken).ConfigureAwait(false);
							var result = await reader.ReadIpcResponseAsync(stoppingToken).ConfigureAwait(false);
							_logger.LogDebug($"Response with ID {result?.Id} with status {result?.Status}");
							return result;
						}
					}
				}
			}
		}

		public Task UnsubscribeFromEvent(string eventName)
		{
			throw new NotImplementedException();
		}

		public Task UnsubscribeFromNotification(string notificationName)
		{
			throw new NotImplementedException();
		}

		private async Task SendRequestAsync(IpcRequest request, CancellationToken stoppingToken)
		{
			// A new writer per request over the shared stream; the reply comes back through the
			// ExecuteAsync loop, not here.
			using (var writer = new IpcWriter(streamWrapper.Stream, _ipcOptions.Serializer))
			{
				await writer.WriteAsync(request, _logger, stoppingToken).ConfigureAwait(false);
			}
		}

		protected override MethodInfo GetUnambiguousMethod(IpcRequest request, object service)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Handlers accumulate: registering twice under one name calls both, in registration order.
		/// </summary>
		protected void RegisterHandler<T>(string eventName, Action<T> handler)
		{
			var actions = eventHandlers.TryGetValue(eventName, out var actionsList) ? actionsList : new List<object>();
			actions.Add(handler);
			eventHandlers[eventName] = actions;
		}

		/// <summary>
		/// Converts the argument to the reported type, then calls every handler for the event. Each
		/// handler is matched against four delegate shapes in a fixed order. A parameterless Action
		/// ignores the value, Action&lt;string&gt; gets null unless the converted value is a
		/// string, and an unknown event name does nothing.
		/// </summary>
		private void InvokeActions<T>(string eventName, T argument, Type dataType)
		{
			_ipcOptions.ValueConverter.TryConvert(argument, dataType, out var result);
			if (eventHandlers.TryGetValue(eventName, out var handlers))
			{
				foreach (var handler in handlers)
				{
					switch (handler)
					{
						case Action action:
							action();
							break;
						case Action<T> castedAction:
							// The converted value is cast to T, so a conversion that produced
							// another type throws InvalidCastException here.
							castedAction((T)result);
							break;
						case Action<object> castedActionObject:
							castedActionObject(result);
							break;
						case Action<string> castedActionString:
							castedActionString(result as string);
							break;
						default:
							throw new InvalidOperationException("<< Suitable exception text here, telling the user to shout at the maintainer >>");
					}
					
				}
			}
		}

		private async Task<IpcResponse> GetResponseAsync(Guid requestId, int? connectionTimeoutMilliseconds, CancellationToken stoppingToken)
		{
			// An explicit timeout overrides the default. For example, 50 ms with a 10 ms step
			// gives 5. A timeout shorter than the step gives 0, yet the do-while still checks once
			// and waits one step.
			var retryCount = connectionTimeoutMilliseconds.HasValue ? connectionTimeoutMilliseconds.Value / connectionRetryStep : connectionRetryCount;
			var failCount = 0;
			do
			{
				// Checked before each delay. With 5 tries the checks happen at about 0, 10, 20, 30
				// and 40 ms, and the fifth delay ends without another check.
				var haveResponse = responseDict.TryGetValue(requestId, out var result);
				if (haveResponse)
				{
					// A stored response that failed is thrown as its fault exception, not
					// returned.
					if (result == null || !result.Succeed())
					{
						throw result.CreateFaultException(_ipcOptions.ValueConverter);
					}
					_logger.LogDebug($"Response with ID {result.Id} with status {result.Status}");
					return result;
				}

				// Cancelling the token makes Task.Delay throw, which ends the wait early.
				await Task.Delay(connectionRetryStep, stoppingToken).ConfigureAwait(false);
				failCount++;

			} while (failCount < retryCount);

			// Reached only when every check found nothing under the request Id.
			throw new IpcCommunicationException($"No response.");
		}
		
		/// <summary>
		/// Disposes <see cref="IpcClient"/>.
		/// </summary>
		public void Dispose()
		{
			// The flag turns repeated Dispose calls into no-ops.
			if (!disposed)
			{
				streamWrapper?.Dispose();
				disposed = true;
			}
		}
		
		/// <summary>
		/// IPC service proxy.
		/// </summary>
		/// <typeparam name="TInterface">Service interface type.</typeparam>
		public class IpcProxy<TInterface> : DispatchProxy
		{
			/// <summary>
			/// Holds the most recent recorded call; each new call replaces it.
			/// </summary>
			public Invocation LastInvocation { get; protected set; }

			/// <summary>
			/// Invoke service method.
			/// </summary>
			/// <param name="targetMethod">Method to invoke.</param>
			/// <param name="args">Method arguments.</param>
			protected override object Invoke(MethodInfo targetMethod, object[] args)
			{
				// Returning null is fine for void methods; the subclass below covers methods whose
				// result must not be null.
				LastInvocation = new Invocation(targetMethod, args);
				return null;
			}

			/// <summary>
			/// Represents service invocation information.
			/// </summary>
			public class Invocation
			{
				/// <summary>
				/// Invocation constructor.
				/// </summary>
				/// <param name="method">Invoked service method</param>
				/// <param name="args">Service method arguments.</param>
				public Invocation(MethodInfo method, object[] args)
				{
					// Uses the simple type name, so interfaces with the same name in different
					// namespaces get the same ServiceName.
					ServiceName = typeof(TInterface).Name;
					Method = method;
					Arguments = args;
				}

				/// <summary>
				/// Service name.
				/// </summary>
				public string ServiceName { get; }

				/// <summary>
				/// Service method.
				/// </summary>
				public MethodInfo Method { get; }

				/// <summary>
				/// Service method arguments.
				/// </summary>
				public object[] Arguments { get; }
			}
		}

		/// <summary>
		/// IPC service proxy with returned value.
		/// </summary>
		/// <typeparam name="TInterface">Service interface type.</typeparam>
		/// <typeparam name="TResult">Service method returned result.</typeparam>
		public class IpcProxy<TInterface, TResult> : IpcProxy<TInterface>
		{
			/// <summary>
			/// Invoke service method.
			/// </summary>
			/// <param name="targetMethod">Method to invoke.</param>
			/// <param name="args">Method arguments.</param>
			protected override object Invoke(MethodInfo targetMethod, object[] args)
			{
				// default(TResult) is 0, false and the like for value types, which a
				// value-returning interface method can accept.
				LastInvocation = new Invocation(targetMethod, args);
				return default(TResult);
			}
		}
	}
}
