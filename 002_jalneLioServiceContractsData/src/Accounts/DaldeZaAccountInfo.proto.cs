/*
 * Account record that can be read and written by DataContractSerializer and by protobuf-net, with
 * each serialized property pinned to a fixed protobuf tag from 1 to 12. A private constructor
 * serves deserialization, and a public one fills every property from its arguments. ToString gives
 * a short log line. TwoFactorSecretCode carries neither attribute, so neither serializer ever puts
 * it on the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace jalneLio.Service.Contracts.Data.Accounts
{

    [global::System.Runtime.Serialization.DataContractAttribute()]
    [global::ProtoBuf.ProtoContractAttribute()]
    public sealed class DaldeZaAccountInfo
    {
        /// <summary>
        /// This is the parameterless path for serializers. Any instance built through it starts
        /// with IsActivated set to true, so a payload that omits tag 8 reads as activated rather
        /// than false.
        /// </summary>
        private DaldeZaAccountInfo()
        {
            IsActivated = true;
        }

        /// <param name="twoFactorSecretCode">Не передается с бека. Уже не акутально, но пусть будет</param>
        public DaldeZaAccountInfo(
          global::System.Guid id,
          string timeZoneId,
          string userName,
          bool isActivated,
          bool isDeleted,
          global::jalneLio.Common.Enums.DaldeZaGlobalRoles globalRoles = (global::jalneLio.Common.Enums.DaldeZaGlobalRoles)0,
          int passwordVersion = 0,
          string name = null,
          string phone = null,
          string cultureName = null,
          string idForExternalApplications = null,
          string twoFactorSecretCode = null,
          string displayName = null)
        {
            // Parameter order differs from tag order, so when adding members match by name, not by
            // position. globalRoles defaults to the enum's zero value, and the trailing strings
            // default to null.
            Id = id;
            TimeZoneId = timeZoneId;
            UserName = userName;
            Name = name;
            Phone = phone;
            CultureName = cultureName;
            GlobalRoles = globalRoles;
            IsActivated = isActivated;
            IsDeleted = isDeleted;
            IdForExternalApplications = idForExternalApplications;
            PasswordVersion = passwordVersion;
            // This value lives only in memory. Because the property has no DataMember or
            // ProtoMember, a round trip through either serializer returns it as null.
            TwoFactorSecretCode = twoFactorSecretCode;
            DisplayName = displayName;
        }
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
        public global::System.Guid Id { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
        public string TimeZoneId { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
        public string UserName { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Phone, IdForExternalApplications and DisplayName are the optional members. Every other
        /// serialized property is marked IsRequired on both attributes.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::ProtoBuf.ProtoMemberAttribute(5)]
        public string Phone { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true)]
        public string CultureName { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true)]
        public global::jalneLio.Common.Enums.DaldeZaGlobalRoles GlobalRoles { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
        public bool IsActivated { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
        public bool IsDeleted { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::ProtoBuf.ProtoMemberAttribute(10)]
        public string IdForExternalApplications { get; set; }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = true)]
        public int PasswordVersion { get; set; }

        /// <summary>
        /// Не передается с бека. Уже не акутально, но пусть будет
        /// </summary>
        public string TwoFactorSecretCode { get; set; }

        /// <summary>
        /// Tag 12 follows tag 11 because TwoFactorSecretCode holds no tag. Existing tag numbers
        /// must not be reused or renumbered, or older payloads map onto the wrong properties.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::ProtoBuf.ProtoMemberAttribute(12)]
        public string DisplayName { get; set; }

        public override string ToString()
        {
            // The log form shows only UserName, Phone and Id. A null Phone prints as empty because
            // interpolation writes null as nothing, giving "UserName:ann Phone: Id:" followed by
            // the Guid.
            return $"UserName:{UserName} Phone:{Phone} Id:{Id}";
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
