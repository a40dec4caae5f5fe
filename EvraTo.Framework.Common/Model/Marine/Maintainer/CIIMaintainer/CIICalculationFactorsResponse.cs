/*
 * Data contract returning per-vessel CII calculation factors: ice class and SFOC types with their
 * values, reference defaults, and tanker and self-unloader factors.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class CIICalculationFactorsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IceClassType { get; set; }
        [DataMember]
        public string SFOCType { get; set; }
        /// <summary>
        /// Every numeric factor is a nullable decimal, so a missing factor arrives as null rather
        /// than 0 and must be checked before any arithmetic.
        /// </summary>
        [DataMember]
        public decimal? SFOCValue { get; set; }
        [DataMember]
        public decimal? IceClassValue { get; set; }
        [DataMember]
        public decimal? DefaultReferConsValue { get; set; }
        [DataMember]
        public decimal? AFTankerValue { get; set; }
        [DataMember]
        public decimal? DefaultReferenceCII { get; set; }
        [DataMember]
        public decimal? RChemicalTanker { get; set; }
        [DataMember]
        public decimal? FcChemicalTanker { get; set; }
        [DataMember]
        public decimal? VseSelfUnloader { get; set; }
        [DataMember]
        public string VlkIdReferenceType { get; set; }
    }
}
