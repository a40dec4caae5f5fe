using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class OilRecord
    {
        [DataMember]
        public int? WasteTypeSubItemIsLatLongApplicable { get; set; }
        [DataMember]
        public string WasteTypeCode { get; set; }
        [DataMember]
        public decimal? DischargedQuantity { get; set; }
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public string WasteTypeSubItemOptionType { get; set; }
    }
}
