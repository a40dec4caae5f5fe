/*
 * Response row for a certificate mapped to a schedule task: the document id and description, the
 * component, vessel and group, and what requires it, by id and by text. Members serialize
 * alphabetically, not in the order declared here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedCertificatesWithScheduleTaskResponse
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string RequiredByDesc { get; set; }
        [DataMember]
        public string CmdId { get; set; }
        [DataMember]
        public string RequiredById { get; set; }
    }
}
