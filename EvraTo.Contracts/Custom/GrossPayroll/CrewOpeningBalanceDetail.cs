/*
 * Serializable record of a crew member's opening balance, with a remark and the identifiers that
 * link it; all six properties are DataMembers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewOpeningBalanceDetail
    {
        [DataMember]
        public string PPCId { get; set; }
        /// <summary>
        /// Nullable, so a missing balance stays null instead of becoming 0.
        /// </summary>
        [DataMember]
        public decimal? OpeningBalance { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PPHId { get; set; }
    }
}
