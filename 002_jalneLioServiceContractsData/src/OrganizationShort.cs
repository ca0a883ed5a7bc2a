/*
 * Gives an immutable four-field organization summary. Callers build it only through the public
 * constructor, and after that its values cannot be changed from outside the class.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Краткая информация об организации, содержащая ключевую информацию и её ID
    /// </summary>
    [DataContract]
    [ProtoBuf.ProtoContract]
    public class OrganizationShort
    {
        /// <summary>
        /// This private constructor exists for deserialization. protobuf-net can call non-public
        /// parameterless constructors, while DataContractSerializer creates the object without
        /// calling any constructor.
        /// </summary>
        private OrganizationShort() { }

        public OrganizationShort(Guid id, string name, string administratorEmail, string crmId)
        {
            this.Id = id;
            this.Name = name;
            this.AdministratorEmail = administratorEmail;
			this.CrmId = crmId;
        }

        /// <summary>
        /// The private setters keep values fixed after construction, and the serializers assign
        /// them through reflection when reading a payload.
        /// </summary>
        [DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(1, IsRequired = true)]
		public Guid Id { get; private set; }

		[DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(2, IsRequired = true)]
		public string Name { get; private set; }

		[DataMember(IsRequired = false)]
		[ProtoBuf.ProtoMember(3, IsRequired = false)]
		public string AdministratorEmail { get; private set; }

		[DataMember(IsRequired = false)]
		[ProtoBuf.ProtoMember(4, IsRequired = false)]
		public string CrmId { get; private set; }
    }
}
