/*
 * Holds vessel details: IMO number, name, flag, type id, status id, maker id and vessel id, plus
 * two tonnage figures. InternationalGrossTonnage is float? while VesNewSumDwt is decimal?, so any
 * arithmetic mixing the two needs an explicit conversion.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel
{
    [DataContract]
    public class FairplayVesselDetail
    {
        [DataMember]
        public float? InternationalGrossTonnage { get; set; }
        [DataMember]
        public decimal? VesNewSumDwt { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselStatusId { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
    }
}
