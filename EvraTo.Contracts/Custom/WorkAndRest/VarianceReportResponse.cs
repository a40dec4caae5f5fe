/*
 * Reports, for one transaction date and WktId, a week error flag and an optional
 * WorkAndRestStatus.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class VarianceReportResponse
    {
        [DataMember]
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// IsWeekError is a plain bool, so an unset value reads as no error.
        /// </summary>
        [DataMember]
        public bool IsWeekError { get; set; }
        [DataMember]
        public WorkAndRestStatus? Status { get; set; }
        [DataMember]
        public string WktId { get; set; }
    }
}
