/*
 * Request contract for a paged search of ad hoc jobs, by vessel, job name and an optional date
 * range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWCopyAdhocJobRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Plain ints, so an unset page number or page size arrives as zero.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
