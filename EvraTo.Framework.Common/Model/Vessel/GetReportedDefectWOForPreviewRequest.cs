/*
 * Names one reported defect work order by DwoId, together with a VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class GetReportedDefectWOForPreviewRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
