/*
 * Save request that links a report, identified by ImrId on a vessel, to a list of
 * PmsLibraryPjdIdDetail entries, each flagged as deleted or not.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class SaveHazoccReportedOnJobRequest
    {
        [DataMember]
        public List<PmsLibraryPjdIdDetail> PmsLibraryPjdIds { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
