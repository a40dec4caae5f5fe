/*
 * Report form entry in the library, with counts and a flag for whether the selected system area is
 * mapped.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class ReportFormLibrary
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        /// <summary>
        /// Count and MappedJobsCount are plain ints that read 0 when omitted, so an absent count
        /// looks the same as an empty one.
        /// </summary>
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public int MappedJobsCount { get; set; }
        [DataMember]
        public bool IsSelectedSystemAreaMapped { get; set; }
    }
}
