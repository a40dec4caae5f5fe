/*
 * Describes one fuel type and its emission factor for a vessel: fuel type and origin, factor value
 * and reference, an other-fuel text, density methods and methodologies, and a deletion flag. Fuel
 * type, origin and reference each come both as display text and as an id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class FuelTypeEmissionFactor
    {
        /// <summary>
        /// This list sits beside the nullable DensityMethodValue int below, and nothing here keeps
        /// the two in step.
        /// </summary>
        [DataMember]
        public List<string> DensityMethods { get; set; }
        [DataMember]
        public string EetId { get; set; }
        [DataMember]
        public decimal? Factor { get; set; }
        [DataMember]
        public string FactorReference { get; set; }
        [DataMember]
        public string FuelOrigin { get; set; }
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public string OtherFuelType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string FuelOriginId { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
        [DataMember]
        public string FactorReferenceId { get; set; }
        [DataMember]
        public int? DensityMethodValue { get; set; }
        [DataMember]
        public string Methodologies { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
