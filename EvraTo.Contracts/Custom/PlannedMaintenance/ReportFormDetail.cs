/*
 * One report form entry with its form, system area and identifiers, plus two counts that read 0
 * when not sent. It is also the element type of ReportFormMapRequest.ReportForm.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportFormDetail
    {
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public int MappedJobsCount { get; set; }
    }
}
