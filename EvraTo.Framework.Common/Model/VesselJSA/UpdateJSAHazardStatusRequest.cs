/*
 * Serializable request switching the hazard entry named by JahId active or inactive.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselJSA
{
    [DataContract]
    public class UpdateJSAHazardStatusRequest
    {
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string JahId { get; set; }
    }
}
