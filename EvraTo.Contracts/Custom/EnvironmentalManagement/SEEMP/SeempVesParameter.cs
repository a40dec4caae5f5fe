/*
 * Stores one parameter value for a vessel, with a fuel type identifier, as a nullable decimal plus
 * a deletion flag; the vessel parameters class carries a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempVesParameter
    {
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SvpId { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
