/*
 * Carries one report's consumption, production and Rob figures for the Aux, Cly, CrankCase and
 * General lube oil groups and for fresh water. Every property is a data member, so all of them are
 * serialized. Each value is nullable, so an unreported figure travels as null rather than as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportFreshWaterLubeOil
    {
        [DataMember]
        public decimal? SpaAuxLubeOilConsumption { get; set; }
        [DataMember]
        public decimal? SpaAuxLubeOilProduction { get; set; }
        [DataMember]
        public decimal? SpaAuxLubeOilRob { get; set; }
        [DataMember]
        public decimal? SpaClyLubeOilConsumption { get; set; }
        [DataMember]
        public decimal? SpaClyLubeOilProduction { get; set; }
        [DataMember]
        public decimal? SpaClyLubeOilRob { get; set; }
        [DataMember]
        public decimal? SpaCrankCaseConsumption { get; set; }
        /// <summary>
        /// No Name is set on any DataMember, so the property name is the serialized element name;
        /// renaming SpaCrankCaseProdcution changes the wire format.
        /// </summary>
        [DataMember]
        public decimal? SpaCrankCaseProdcution { get; set; }
        [DataMember]
        public decimal? SpaCrankCaseRob { get; set; }
        /// <summary>
        /// The fresh water figures mix types: SpaFwRob is decimal while the other fresh water
        /// figures are float. Arithmetic across them needs an explicit cast, and a float keeps only
        /// about seven significant digits.
        /// </summary>
        [DataMember]
        public float? SpaFwCons { get; set; }
        [DataMember]
        public float? SpaFwGener { get; set; }
        [DataMember]
        public decimal? SpaFwRob { get; set; }
        [DataMember]
        public float? SpaFwTechCons { get; set; }
        [DataMember]
        public float? SpaFwTechGener { get; set; }
        [DataMember]
        public float? SpaFwTechRob { get; set; }
        [DataMember]
        public decimal? SpaGeneralLubeOilConsumption { get; set; }
        [DataMember]
        public decimal? SpaGeneralLubeOilProduction { get; set; }
        [DataMember]
        public decimal? SpaGeneralLubeOilRob { get; set; }
    }
}
