/*
 * Identifies a vessel and a PorRequestId, both plain strings, for a work order detail request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetSupportingShipsWODetailRequest
    {
        [DataMember]
        public string PorRequestId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
