// Stand-in for the IPC framework's options, message serializer and value converter (IpcServiceFramework.Serializer).
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IpcServiceFramework.Serializer
{
	public interface IIpcMessageSerializer
	{
		byte[] Serialize(object message);
		T Deserialize<T>(byte[] binary);
	}

	public interface IValueConverter
	{
		bool TryConvert(object origValue, Type destType, out object destValue);
	}

	/// <summary>JSON with type names on objects, so a record keeps its kind and arguments their types.</summary>
	public class JsonIpcMessageSerializer : IIpcMessageSerializer
	{
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };

		public byte[] Serialize(object message) => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message, Settings));

		public T Deserialize<T>(byte[] binary) => JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(binary), Settings);
	}

	public class DefaultValueConverter : IValueConverter
	{
		public bool TryConvert(object origValue, Type destType, out object destValue)
		{
			destValue = null;
			if (origValue == null || destType == typeof(void))
				return true;
			if (destType.IsInstanceOfType(origValue))
			{
				destValue = origValue;
				return true;
			}
			try
			{
				destValue = JToken.FromObject(origValue).ToObject(destType);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	public class IpcCommunicatorOptions
	{
		public IIpcMessageSerializer Serializer { get; set; } = new JsonIpcMessageSerializer();
		public IValueConverter ValueConverter { get; set; } = new DefaultValueConverter();
		/// <summary>Wraps each connection's stream (e.g. compression); null leaves it as is.</summary>
		public Func<Stream, Stream> StreamTranslator { get; set; }
	}
}
