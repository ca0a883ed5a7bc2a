/*
 * Describes one admin command for WCF data contracts and protobuf-net: a key, a description and
 * whether the command takes an argument.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
	[DataContract]
	[ProtoContract]
	public class AdminServiceCommand
	{
		/// <summary>
		/// Private so only serializers make empty instances; code builds commands with the public
		/// constructor.
		/// </summary>
		private AdminServiceCommand()
		{
		}

		public AdminServiceCommand(string key, string description, bool hasArgument)
		{
			Key = key;
			Description = description;
			HasArgument = hasArgument;
		}

		[DataMember]
		[ProtoMember(1)]
		public string Key { get; private set; }

		[DataMember]
		[ProtoMember(2)]
		public string Description { get; private set; }

		[DataMember]
		[ProtoMember(3)]
		public bool HasArgument { get; private set; }
	}
}
