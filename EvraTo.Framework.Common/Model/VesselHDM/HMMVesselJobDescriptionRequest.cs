/*
 * Carries new description text for an HjbId, with RefetchAfterSave false unless the sender sets
 * it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class HMMVesselJobDescriptionRequest
    {
        [DataMember]
        public string HjbId { get; set; }

        [DataMember]
        public string VesselJobDescription { get; set; }

        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
