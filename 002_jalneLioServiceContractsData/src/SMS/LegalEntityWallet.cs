using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    /// <summary>
    ///     Кошелек юр. лица
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class LegalEntityWallet
    {
        /// <summary>
        ///     Тип кошелька
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public LegalEntityWalletType WalletType { get; set; }

        /// <summary>
        ///     Баланс
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public int Balance { get; set; }

        /// <summary>
        ///     Название отправителя
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public string Sender { get; set; }
    }
}
