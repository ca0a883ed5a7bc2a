/*
 * Carries a counteragent legal entity's id and name plus optional address, email and phone. Values
 * are set through the public constructor, and the private setters keep code outside the class from
 * changing them afterwards.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Counteragent
{
	[ProtoContract]
	[DataContract]
	public class CounteragentLegalEntityInfo
	{
#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
        private CounteragentLegalEntityInfo() { }
#pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.

		/// <summary>
		/// Stores the arguments as given, with no null or format checks on address, email or phone.
		/// </summary>
		public CounteragentLegalEntityInfo(Guid id, string name, string address, string email, string phone)
		{
			Id = id;
			Name = name;
			Address = address;
			Email = email;
			Phone = phone;
		}

		/// <summary> Id </summary>
		[ProtoMember(1)]
		[DataMember(IsRequired = true)]
		public Guid Id { get; private set; }

		/// <summary> Наименование </summary>
		[ProtoMember(2)]
		[DataMember(IsRequired = true)]
		public string Name { get; private set; }

		/// <summary> Адресс </summary>
		[ProtoMember(3)]
		[DataMember(IsRequired = false)]
		public string Address { get; private set; }

		/// <summary> Email </summary>
		[ProtoMember(4)]
		[DataMember(IsRequired = false)]
		public string Email { get; private set; }

		/// <summary> Телефон </summary>
		[ProtoMember(5)]
		[DataMember(IsRequired = false)]
		public string Phone { get; private set; }
	}
}
