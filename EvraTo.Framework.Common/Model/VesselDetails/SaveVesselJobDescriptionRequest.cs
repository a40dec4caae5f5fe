/*
 * Carries new job description text for the given PjbId, with a RefetchAfterSave flag that is false
 * when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class SaveVesselJobDescriptionRequest
    {
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string VesselJobDescription { get; set; }
    }
}
