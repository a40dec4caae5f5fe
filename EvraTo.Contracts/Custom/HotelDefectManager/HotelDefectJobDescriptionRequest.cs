/*
 * Carries a job description lookup by vessel, job name and job type id, each serialized under its
 * property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobDescriptionRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string JobTypeId { get; set; }
    }
}
