/*
 * Groups counter check results into three lists of CorruptedCounterInfo, for order sums, payments
 * from wallets and wallet refills from orders. None of the lists has an initializer, so each stays
 * null until it is set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Список всего что может быть поврежденым в базе счетчиков
    /// </summary>
    [DataContract]
    public sealed class CorruptedCountersContainer
    {
        [DataMember(IsRequired = true)]
        public IList<CorruptedCounterInfo> OrderSum { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedCounterInfo> PayFromWallet { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedCounterInfo> RefillWalletFromOrder { get; set; }
    }
}
