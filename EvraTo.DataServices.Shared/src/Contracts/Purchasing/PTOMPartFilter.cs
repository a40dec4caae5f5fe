/*
 * Search criteria for parts on a vessel, where every field is a string that can be null. The
 * fields mirror the ids and text of PTOMPartDetails, and the contract itself does no matching.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PTOMPartFilter
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string Maker { get; set; }
    }
}
