/*
 * Names one defect on one vessel whose work order is to be deleted, with a free-text comment sent
 * along.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class DeleteDefectWorkOrderRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
