/*
 * Pairs an account with a nullable decimal total, so a total that was never supplied stays null
 * and can be told apart from a real zero total.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceBatchTotal
    {
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public decimal? AmountTotal { get; set; }
    }
}
