/*
 * Describes one seafarer recovery as listed for consuming: amount and currency, the seafarer's
 * names, rank, PCN number and account, the action, status and recovery type, the company, and
 * intercompany, consumed and auto-consume flags. Codes such as SeafarerAction and SeafarerAccount
 * come with matching description members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveryDetailsForConsumeResponse
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string SeafarerAction { get; set; }
        [DataMember]
        public string SeafarerRecoveryId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string SeafarerFirstName { get; set; }
        [DataMember]
        public string SeafarerLastName { get; set; }
        [DataMember]
        public string ServiceTypeDesc { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string RecoveryType { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public string SeafarerAccount { get; set; }
        [DataMember]
        public string SeafarerAccountDesc { get; set; }
        [DataMember]
        public string SeafarerActionDesc { get; set; }
        /// <summary>
        /// Nullable count, so null means no value was supplied, distinct from zero.
        /// </summary>
        [DataMember]
        public int? AuxCount { get; set; }
        [DataMember]
        public string CrewTypeDesc { get; set; }
        /// <summary>
        /// The three flags are nullable bools, each able to be true, false or absent.
        /// </summary>
        [DataMember]
        public bool? IsIntercompany { get; set; }
        [DataMember]
        public bool? IsConsumed { get; set; }
        [DataMember]
        public bool? IsUseInAutoConsume { get; set; }
        /// <summary>
        /// StatusDescription and the numeric ProcessingStatus sit beside the separate Status
        /// string; nothing here ties the three together.
        /// </summary>
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public int? ProcessingStatus { get; set; }
    }
}
