/*
 * Sends a list of HDMWorkOrderMappedSpares items for a work order given by HdwId and VesselId,
 * along with a PtrId string; the list may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class HMMWorkOrderRequiredSpareRequest
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.HotelDefectManager.HDMWorkOrderMappedSpares> SpareParts { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
