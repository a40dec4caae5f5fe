/*
 * Search criteria for job descriptions sent as a data contract; any of the string filters may be
 * null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobDescriptionRequest
    {
        /// <summary>
        /// Plain bool, so a request that omits it deserializes it as false.
        /// </summary>
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string JobDescriptionKeyword { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public bool RequiredJobInterval { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
