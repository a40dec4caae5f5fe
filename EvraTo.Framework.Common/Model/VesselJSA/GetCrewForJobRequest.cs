/*
 * Serializable request for the crew of one vessel, with a flag for whether temp crew is wanted
 * too.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class GetCrewForJobRequest
    {
        [DataMember]
        public bool IsTempCrewRequired { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
