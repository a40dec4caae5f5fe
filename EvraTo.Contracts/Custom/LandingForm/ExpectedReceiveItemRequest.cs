/*
 * Carries only the VesselId of the vessel whose expected receive items are wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class ExpectedReceiveItemRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
