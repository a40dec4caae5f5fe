/*
 * One bulk adjustment row: an IsTransactionValid flag, its RowNumber, crew names and id, rank
 * description and short code, and PpcId and PsnId strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExternalBulkAdjustmentTransactionDetails
    {
        /// <summary>
        /// Defaults to false, so a row deserialized without this member reads as not valid.
        /// </summary>
        [DataMember]
        public bool IsTransactionValid { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
    }
}
