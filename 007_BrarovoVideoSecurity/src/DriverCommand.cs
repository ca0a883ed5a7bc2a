using System;
using System.Threading;
using Brarovo.VideoUtils;

namespace Brarovo.VideoSecurity
{
	/// <summary>One camera recorder as the manager, the storage and the protocol handler see it.</summary>
	interface IVideoDriver
	{
		Guid GetId();
		DeviceSettings GetSettings();
		void Setup(DeviceSettings configs);
		void Start();
		void Stop();
		bool IsDriverWorked();
		long GetEncodingTime(string fileName);
	}

	enum DriverCommandType
	{
		StartDriver,
		StopDriver,
		ChangeFile,
		WaitForRestartDriver,
		RestartDriver,
		DriverTimer
	}

	/// <summary>A command for the driver's worker thread; CommandEvent, when set, is signalled once it has run.</summary>
	class DriverCommand
	{
		public DriverCommand(DriverCommandType type, object parametr)
		{
			Type = type;
			Parametr = parametr;
		}

		public DriverCommandType Type { get; private set; }

		public object Parametr { get; private set; }

		public ManualResetEvent CommandEvent { get; set; }

		public override string ToString()
		{
			return Type.ToString();
		}
	}
}
