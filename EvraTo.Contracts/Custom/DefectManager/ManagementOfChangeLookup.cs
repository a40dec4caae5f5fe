/*
 * Serializable lookup row for a change record: ModId, object and name of the change, reference
 * number, status, type and category names, and optional start and end dates.
 * DefectReportWorkOrderSummary.MOCDetail holds one.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class ManagementOfChangeLookup
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// The type does not check that StartDate comes before EndDate.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
    }
}
