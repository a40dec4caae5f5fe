/*
 * Data contract for a cadet program record with batch number, study stage and four nullable dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewCadetProgramDetails
    {
        [DataMember]
        public string CcpId { get; set; }
        [DataMember]
        public string CdtBatchNumber { get; set; }
        /// <summary>
        /// Nothing here orders CdtStartDate before CdtEndDate; any pair of dates, or null for
        /// either, is accepted.
        /// </summary>
        [DataMember]
        public DateTime? CdtEndDate { get; set; }
        [DataMember]
        public string CdtId { get; set; }
        [DataMember]
        public DateTime? CdtReadyForSea { get; set; }
        [DataMember]
        public DateTime? CdtStartDate { get; set; }
        [DataMember]
        public string CdtStudyStageId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public DateTime? EstimatedCocReceipt { get; set; }
    }
}
