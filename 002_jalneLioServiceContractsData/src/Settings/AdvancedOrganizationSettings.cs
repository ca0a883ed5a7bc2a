namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;
	using ProtoBuf;

	/// <summary>
	/// Every member is optional. Proto tags 1 to 4 define the wire layout and must not be
	/// renumbered or reused.
	/// </summary>
	[DataContract, ProtoContract]
	public sealed class AdvancedOrganizationSettings
	{
		/// <summary>
		/// Настройки SMTP-сервера
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1, IsRequired = false)]
		public SmtpConfig SmtpConfig
		{
			get;
			set;
		}

		/// <summary>
		/// Настройки пересчета счетчиков
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(2, IsRequired = false)]
		public RecalculateCountersSettings RecalculateCounters
		{
			get;
			set;
		}

		/// <summary>
		/// Id организационного эндпоинта, из которого будут отправляться Push-уведомления
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(3, IsRequired = false)]
		public Guid? DefaultPushEndpointId
		{
			get;
			set;
		}

		/// <summary>
		/// Optional bool, so an absent value reads as false.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(4, IsRequired = false)]
		public bool AllowRegistrationOnlyForCardMasksMatchingGuests
		{
			get;
			set;
		}
	}
}
