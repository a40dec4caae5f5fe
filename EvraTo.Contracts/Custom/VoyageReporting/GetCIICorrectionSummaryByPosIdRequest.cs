/*
 * Asks for the CII correction summary of one PosId on the vessel VesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class GetCIICorrectionSummaryByPosIdRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
