/*
 * Pairs an ActionId with a ClaimId, both plain strings, in one serialized request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetActionByActionIdandClaimIdRequest
    {
        [DataMember]
        public string ActionId { get; set; }
        [DataMember]
        public string ClaimId { get; set; }
    }
}
