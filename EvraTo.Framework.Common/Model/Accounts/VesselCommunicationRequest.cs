/*
 * Wraps one VesselCommunicationDetails with a RefetchAfterSave flag, which is false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class VesselCommunicationRequest
    {
        [DataMember]
        public VesselCommunicationDetails Entity { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
