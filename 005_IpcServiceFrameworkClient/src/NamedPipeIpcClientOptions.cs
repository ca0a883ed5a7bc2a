namespace IpcServiceFramework.Client
{
	/// <summary>
	/// Named pipe IPC client options.
	/// </summary>
	public class NamedPipeIpcClientOptions : IpcClientOptions
	{
		/// <summary>
		/// Named pipe name.
		/// </summary>
		public string PipeName { get; set; }
	}

}
