// Stand-in for the IPC framework's stream reader, writer and connection wrapper (IpcServiceFramework.IO).
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IpcServiceFramework.Data.Dto;
using IpcServiceFramework.Data.Exceptions;
using IpcServiceFramework.Serializer;
using Microsoft.Extensions.Logging;

namespace IpcServiceFramework.IO
{
	/// <summary>A connection's stream and what owns it (socket, pipe); disposing closes both.</summary>
	public class IpcStreamWrapper : IDisposable
	{
		private readonly IDisposable _connection;

		public IpcStreamWrapper(Stream stream, IDisposable connection)
		{
			Stream = stream;
			_connection = connection;
		}

		public Stream Stream { get; }

		public void Dispose()
		{
			Stream.Dispose();
			_connection?.Dispose();
		}
	}

	/// <summary>Writes a record as one frame: 4-byte length, then the serialized record. Leaves the stream open.</summary>
	public class IpcWriter : IDisposable
	{
		private readonly Stream _stream;
		private readonly IIpcMessageSerializer _serializer;

		public IpcWriter(Stream stream, IIpcMessageSerializer serializer)
		{
			_stream = stream;
			_serializer = serializer;
		}

		public async Task WriteAsync(IpcRecord record, ILogger logger, CancellationToken cancellationToken)
		{
			var body = _serializer.Serialize(record);
			var frame = new byte[body.Length + 4];
			BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
			body.CopyTo(frame, 4);
			await _stream.WriteAsync(frame, 0, frame.Length, cancellationToken).ConfigureAwait(false);
			await _stream.FlushAsync(cancellationToken).ConfigureAwait(false);
			logger?.LogDebug($"Sent {record.GetType().Name} {record.Id}");
		}

		public void Dispose() { }
	}

	/// <summary>Reads frames written by <see cref="IpcWriter"/>. Leaves the stream open, but closes it when the
	/// token is cancelled during a read (the connection is being stopped).</summary>
	public class IpcReader : IDisposable
	{
		private readonly Stream _stream;
		private readonly IIpcMessageSerializer _serializer;
		private readonly ILogger _logger;

		public IpcReader(Stream stream, IIpcMessageSerializer serializer, ILogger logger)
		{
			_stream = stream;
			_serializer = serializer;
			_logger = logger;
		}

		public async Task<IpcRecord> ReadIpcRecordAsync(CancellationToken cancellationToken)
		{
			var body = await ReadFrameAsync(cancellationToken).ConfigureAwait(false)
				?? throw new IpcCommunicationException("Connection closed.");
			var record = _serializer.Deserialize<IpcRecord>(body)
				?? throw new IpcSerializationException("Empty record.");
			_logger?.LogDebug($"Received {record.GetType().Name} {record.Id}");
			return record;
		}

		/// <summary>The next response, or null when the other end closed without sending one.</summary>
		public async Task<IpcResponse> ReadIpcResponseAsync(CancellationToken cancellationToken)
		{
			var body = await ReadFrameAsync(cancellationToken).ConfigureAwait(false);
			if (body == null)
				return null;
			return _serializer.Deserialize<IpcRecord>(body) as IpcResponse
				?? throw new IpcSerializationException("The record read is not a response.");
		}

		private async Task<byte[]> ReadFrameAsync(CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();
			using (cancellationToken.Register(() => _stream.Dispose()))
			{
				try
				{
					var header = new byte[4];
					if (!await ReadExactlyAsync(header, true).ConfigureAwait(false))
						return null;
					var body = new byte[BitConverter.ToInt32(header, 0)];
					await ReadExactlyAsync(body, false).ConfigureAwait(false);
					return body;
				}
				catch (Exception) when (cancellationToken.IsCancellationRequested)
				{
					throw new OperationCanceledException(cancellationToken);
				}
			}
		}

		private async Task<bool> ReadExactlyAsync(byte[] buffer, bool endAllowed)
		{
			for (var offset = 0; offset < buffer.Length;)
			{
				var read = await _stream.ReadAsync(buffer, offset, buffer.Length - offset).ConfigureAwait(false);
				if (read == 0)
				{
					if (endAllowed && offset == 0)
						return false;
					throw new IpcCommunicationException("Connection closed in the middle of a record.");
				}
				offset += read;
			}
			return true;
		}

		public void Dispose() { }
	}
}
