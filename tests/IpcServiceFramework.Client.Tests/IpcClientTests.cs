/*
 * Runs the IPC client against a live server hosting Calculator behind ICalculator, once over TCP
 * and once over a named pipe, as the two TestFixture attributes pass to the constructor. Each test
 * gets a new server, client and CancellationTokenSource, and TearDown cancels the token before
 * disposing the client and server. The test without a read loop expects no reply. Most tests
 * therefore call StartReadLoopAsync, which runs Init and leaves ExecuteAsync running until the
 * token is cancelled. The tests cover polled and immediate calls, proxies, event subscriptions,
 * timeouts and the background service.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.Data.Exceptions;
using IpcServiceFramework.Server;
using Microsoft.Extensions.Logging.Abstractions;
using NUnit.Framework;

namespace IpcServiceFramework.Client.Tests
{
	public interface ICalculator
	{
		int Add(int a, int b);
		int Divide(int a, int b);
		string Describe(Point point);
		Task<int> AddLaterAsync(int a, int b);
	}

	public class Point
	{
		public int X { get; set; }
		public int Y { get; set; }
	}

	public class Calculator : ICalculator
	{
		public int Add(int a, int b) => a + b;
		public int Divide(int a, int b) => a / b;
		public string Describe(Point point) => $"{point.X};{point.Y}";
		public async Task<int> AddLaterAsync(int a, int b)
		{
			await Task.Delay(10);
			return a + b;
		}
	}

	public enum Transport { Tcp, NamedPipe }

	/// <summary>
	/// Each job against the stand-in server, started here on 127.0.0.1 (a free port) or on a pipe name of its own.
	/// </summary>
	[TestFixture(Transport.Tcp)]
	[TestFixture(Transport.NamedPipe)]
	public class IpcClientTests
	{
		private const int Timeout = 5000;
		private readonly Transport _transport;
		private IpcServer _server;
		private StreamIpcClient _client;
		private CancellationTokenSource _stop;

		public IpcClientTests(Transport transport) => _transport = transport;

		[SetUp]
		public void SetUp()
		{
			_stop = new CancellationTokenSource();
			if (_transport == Transport.Tcp)
			{
				// Port 0 lets the server take a free port, which is read back from server.Port for
				// the client.
				var server = new TcpIpcServer(IPAddress.Loopback, 0, new Serializer.IpcCommunicatorOptions(), NullLogger.Instance);
				_server = server;
				_client = new TcpIpcClient(new TcpIpcClientOptions { ServerIp = IPAddress.Loopback, ServerPort = server.Port, ConnectionTimeout = Timeout }, NullLogger.Instance);
			}
			else
			{
				// A new pipe name per test keeps a client from reaching a pipe still open from
				// another test.
				var pipeName = "ipc-client-tests-" + Guid.NewGuid().ToString("N");
				_server = new NamedPipeIpcServer(pipeName, new Serializer.IpcCommunicatorOptions(), NullLogger.Instance);
				_client = new NamedPipeIpcClient(new NamedPipeIpcClientOptions { PipeName = pipeName, ConnectionTimeout = Timeout }, NullLogger.Instance);
			}
			_server.AddService<ICalculator>(new Calculator()).Start();
		}

		[TearDown]
		public void TearDown()
		{
			// Cancelling first ends the read loop started in StartReadLoopAsync before its client
			// is disposed.
			_stop.Cancel();
			_client.Dispose();
			_server.Dispose();
		}

		private async Task StartReadLoopAsync()
		{
			await _client.Init(_stop.Token);
			// Not awaited: ExecuteAsync runs until the token is cancelled, and its task is
			// discarded.
			_ = Task.Run(() => _client.ExecuteAsync(_stop.Token));
		}

		[Test]
		public async Task Invoke_PolledAndImmediate_ReturnResultsAndServerFaults()
		{
			await StartReadLoopAsync();

			Assert.AreEqual(5, await _client.InvokeAsync<ICalculator, int>(c => c.Add(2, 3), Timeout));
			Assert.AreEqual(7, await _client.InvokeAsync<ICalculator, int>(c => c.AddLaterAsync(3, 4), Timeout));
			Assert.AreEqual(9, await _client.InvokeImmediateAsync<ICalculator, int>(c => c.Add(4, 5), Timeout));

			// A divide by zero on the server is expected to come back as IpcFaultException with
			// InternalServerError, and the immediate path to carry the same message.
			var polled = Assert.ThrowsAsync<IpcFaultException>(() => _client.InvokeAsync<ICalculator, int>(c => c.Divide(1, 0), Timeout));
			Assert.AreEqual(IpcStatus.InternalServerError, polled.Status);
			var immediate = Assert.ThrowsAsync<IpcFaultException>(() => _client.InvokeImmediateAsync<ICalculator, int>(c => c.Divide(1, 0), Timeout));
			Assert.AreEqual(polled.Message, immediate.Message);
			StringAssert.Contains("zero", immediate.Message);
		}

		[Test]
		public async Task InvokeAsync_WithoutReadLoop_GivesNoResponseAfterTheTimeout()
		{
			await _client.Init(_stop.Token);
			var watch = Stopwatch.StartNew();

			// With no ExecuteAsync loop nothing reads the reply, so the 200 ms call is expected to
			// end with "No response."; the 150 to 3000 ms range allows for timer slack.
			var e = Assert.ThrowsAsync<IpcCommunicationException>(() => _client.InvokeAsync<ICalculator, int>(c => c.Add(1, 1), 200));

			Assert.AreEqual("No response.", e.Message);
			Assert.That(watch.ElapsedMilliseconds, Is.InRange(150, 3000));
		}

		[Test]
		public async Task Proxy_PolledAndImmediate_CallsTheServiceAndWrapsFaults()
		{
			await StartReadLoopAsync();
			var polled = IpcClientProxy<ICalculator>.Decorate(_client, false, false, Timeout);
			// The two proxies differ only in the second argument, true for the one used for
			// immediate calls; the last argument is the timeout in milliseconds.
			var immediate = IpcClientProxy<ICalculator>.Decorate(_client, true, false, Timeout);

			Assert.AreEqual(5, polled.Add(2, 3));
			Assert.AreEqual("1;2", polled.Describe(new Point { X = 1, Y = 2 }));
			Assert.AreEqual(9, immediate.Add(4, 5));
			// Through a proxy the fault is expected wrapped: IpcCommunicationException outside,
			// the server's IpcFaultException as its inner exception.
			var e = Assert.Throws<IpcCommunicationException>(() => immediate.Divide(1, 0));
			Assert.IsInstanceOf<IpcFaultException>(e.InnerException);
		}

		[Test]
		public async Task SubscribeForEvent_TypedHandlersGetServerEvents_AndTheReadLoopGoesOn()
		{
			await StartReadLoopAsync();
			var counted = new TaskCompletionSource<int>();
			var moved = new TaskCompletionSource<Point>();
			await _client.SubscribeForEvent<ICalculator, int>("Counted", v => counted.TrySetResult(v));
			await _client.SubscribeForEvent<ICalculator, Point>("Moved", p => moved.TrySetResult(p));
			// The server answers in order, so once this returns both subscriptions are registered.
			await _client.InvokeAsync<ICalculator, int>(c => c.Add(0, 0), Timeout);

			// The payloads are an int and a Point, matching the type arguments the handlers were
			// subscribed with.
			await _server.PublishAsync("Counted", 42);
			await _server.PublishAsync("Moved", new Point { X = 3, Y = 4 });

			Assert.IsTrue(Task.WaitAll(new Task[] { counted.Task, moved.Task }, Timeout));
			Assert.AreEqual(42, counted.Task.Result);
			Assert.AreEqual(4, moved.Task.Result.Y);
			// A call after the events checks that the read loop still handles replies.
			Assert.AreEqual(3, await _client.InvokeAsync<ICalculator, int>(c => c.Add(1, 2), Timeout));
		}

		[Test]
		public async Task BackgroundService_ConnectsOnStart_AndStopsPromptly()
		{
			var service = new IpcClientBackgroundService(_client, NullLogger<IpcClientBackgroundService>.Instance);
			await service.StartAsync(CancellationToken.None);

			Assert.AreEqual(5, await _client.InvokeAsync<ICalculator, int>(c => c.Add(2, 3), Timeout));

			var watch = Stopwatch.StartNew();
			// StopAsync gets a token that expires after Timeout, and the test expects it to return
			// in under half of that, 2500 ms.
			await service.StopAsync(new CancellationTokenSource(Timeout).Token);
			Assert.Less(watch.ElapsedMilliseconds, Timeout / 2);
			service.Dispose();
		}
	}
}
