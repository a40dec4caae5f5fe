/*
 * One oil grade with its name, fuel type and an optional emission factor, held as decimal? so that
 * null differs from 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OilGradeTypeDetail
    {
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string GrdName { get; set; }
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public decimal? EmissionFactor { get; set; }
    }
}
