using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums.CompanyToDelete;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CompanyToDelete
{
	/// <summary>
	/// Информация о компании, которая будет удалена (если не принять другое решение)
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class CompanyToDeleteInfo
	{
		#region Constructor

		/// <inheritdoc />
		public CompanyToDeleteInfo()
		{
		}

		/// <summary>
		/// The DateTimeOffset arguments are assigned to GrpcDateTimeOffset properties through an
		/// implicit conversion.
		/// </summary>
		public CompanyToDeleteInfo(Guid id, short companyId, string companyName, DateTimeOffset whenCreated, CompanyToDeleteStatus status, string statusName,
			string notificationStatus, DateTimeOffset lastStatusChangeDate, DateTimeOffset? lastErrorDate, string lastErrorMessage, string crmId, bool canBeCancelled, bool canBeResumed,
			DateTimeOffset plannedDeletionDate, string reason)
		{
			Id = id;
			CompanyId = companyId;
			CompanyName = companyName;
			WhenCreated = whenCreated;
			Status = status;
			StatusName = statusName;
			NotificationStatusString = notificationStatus;
			LastStatusChangeDate = lastStatusChangeDate;
			LastErrorMessage = lastErrorMessage;
			LastErrorDate = lastErrorDate;
			LastErrorMessage = lastErrorMessage;
			CrmId = crmId;
			CanBeCancelled = canBeCancelled;
			CanBeResumed = canBeResumed;
			PlannedDeletionDate = plannedDeletionDate;
			Reason = reason;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Идентификатор
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Идентификатор холдинга, сети, организации
		/// </summary>
		public Guid OrganizationOrNetworkId { get; set; }

		/// <summary>
		/// Идентификатор компании
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public short CompanyId { get; set; }

		/// <summary>
		/// Наименование компании
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string CompanyName { get; set; }

		/// <summary>
		/// Дата создания
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public GrpcDateTimeOffset WhenCreated { get; set; }

		/// <summary>
		/// Статус удаления компании
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public CompanyToDeleteStatus Status { get; set; }

		/// <summary>
		/// Наименование статуса компании
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public string StatusName { get; set; }

		/// <summary>
		/// Дата последнего изменения статуса
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public GrpcDateTimeOffset LastStatusChangeDate { get; set; }

		/// <summary>
		/// Дата последней ошибки
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public GrpcDateTimeOffset LastErrorDate { get; set; }

		/// <summary>
		/// Сообщение об ошибке
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public string LastErrorMessage { get; set; }

		/// <summary>
		/// Идентификатор в CRM
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(10, IsRequired = true)]
		public string CrmId { get; set; }

		/// <summary>
		/// Можно ли отменить
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(11, IsRequired = true)]
		public bool CanBeCancelled { get; set; }

		/// <summary>
		/// Можно ли восстановить
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(12, IsRequired = true)]
		public bool CanBeResumed { get; set; }

		/// <summary>
		/// Планируемая дата удаления
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(13, IsRequired = true)]
		public GrpcDateTimeOffset PlannedDeletionDate { get; set; }

		/// <summary>
		/// Причина удаления
		/// </summary>
		[DataMember]
		[ProtoMember(14)]
		public string Reason { get; set; }

		/// <summary>
		/// Статус отправки уведомлений
		/// </summary>
		[DataMember]
		[ProtoMember(15)]
		public string NotificationStatusString { get; set; }

		#endregion
	}
}
