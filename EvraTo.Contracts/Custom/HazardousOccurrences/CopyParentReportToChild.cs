/*
 * Names one parent report and its vessel, and lists the child reports that receive copies, each
 * with its own section flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CopyParentReportToChild
    {
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<CopyChildReportDetail> ChildReportDetails { get; set; }
    }
}
