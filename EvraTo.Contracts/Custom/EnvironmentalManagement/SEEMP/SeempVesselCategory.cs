/*
 * Links a vessel to one category by identifier, with the category name and a deletion flag; the
 * vessel parameters class carries a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempVesselCategory
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ScaId { get; set; }
        [DataMember]
        public string SevId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
