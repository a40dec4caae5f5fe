/*
 * A serializable request naming a vessel by VesId with account type and transaction type enums.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewSlopchestSalesRequest
    {
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Both enums are non-nullable, so an unset value holds the enum's zero value rather than
        /// null.
        /// </summary>
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public OBTransactionType TransactionType { get; set; }
    }
}
