/*
 * Pairs a current SMS balance with a low-balance limit. Both are plain ints, and neither is
 * checked or compared here.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    [DataContract]
    [ProtoContract]
    public class SmsBalanceInfo
    {
        /// <summary>
        /// Serializers use this private constructor; other code must supply both values through the
        /// public constructor.
        /// </summary>
        private SmsBalanceInfo()
        {
        }

        public SmsBalanceInfo(int currentBalance, int lowBalanceLimit)
        {
            CurrentBalance = currentBalance;
            LowBalanceLimit = lowBalanceLimit;
        }

        [DataMember]
        [ProtoMember(1)]
        public int CurrentBalance { get; set; }
        
        [DataMember]
        [ProtoMember(2)]
        public int LowBalanceLimit { get; set; }
    }
}
