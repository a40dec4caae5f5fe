/*
 * Moves a job to NewSystemAreaId; UpdateScheduleTasks is false by default, so it must be set
 * explicitly to be true.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class UpdateJobSystemAreaRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string NewSystemAreaId { get; set; }
        [DataMember]
        public bool UpdateScheduleTasks { get; set; }
    }
}
