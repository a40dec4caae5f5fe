/*
 * Carries the secondary details of a vessel as a data contract: insurance amounts, deductibles and
 * validity, keel heights, speed and daily consumption figures, insurer and broker references with
 * their company objects, and a few flags. It hangs off VesselDetail.VesselExtraInfo and also holds
 * a Vessel member pointing back to a VesselDetail, so only one direction should be filled when the
 * object is serialized.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselExtraInfoDetails
    {
        [DataMember]
        public string VesConversionDet { get; set; }
        /// <summary>
        /// Money amounts use nullable decimal, while keel heights, speed and VesConsFo use nullable
        /// float; the per-day consumption members for generator, boiler and inert gas are decimal.
        /// </summary>
        [DataMember]
        public decimal? VesInsHmAmount { get; set; }
        [DataMember]
        public decimal? VesInsHmDeduct { get; set; }
        [DataMember]
        public decimal? VesInsIncrValue { get; set; }
        [DataMember]
        public decimal? VesInsLhAmount { get; set; }
        [DataMember]
        public decimal? VesInsLhDaily { get; set; }
        [DataMember]
        public decimal? VesInsTlv { get; set; }
        [DataMember]
        public decimal? VesInsWarRisk { get; set; }
        [DataMember]
        public DateTime? VesIwsDate { get; set; }
        [DataMember]
        public float? VesKeelHatchcover { get; set; }
        [DataMember]
        public float? VesKeelMasthead { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public float? VesSpeedLoad { get; set; }
        [DataMember]
        public float? VesConsFo { get; set; }
        [DataMember]
        public decimal? VesGeneratorPerDayConsumption { get; set; }
        [DataMember]
        public decimal? VesBoilerPerDayConsumption { get; set; }
        [DataMember]
        public decimal? VesInertGasPerDayConsumption { get; set; }
        [DataMember]
        public string VesInsBy { get; set; }
        [DataMember]
        public string VesInsBroker { get; set; }
        [DataMember]
        public string VesInsHmlead { get; set; }
        [DataMember]
        public string VesInsFddclub { get; set; }
        [DataMember]
        public int? VesInsLhDays { get; set; }
        [DataMember]
        public int? VesInsLhDeduct { get; set; }
        [DataMember]
        public DateTime? VesInsValid { get; set; }
        [DataMember]
        public CompanyDetails CompanyFDDClub { get; set; }
        [DataMember]
        public CompanyDetails CompanyHullMachineryLead { get; set; }
        [DataMember]
        public CompanyDetails CompanyInsuranceBroker { get; set; }
        [DataMember]
        public string LmrId { get; set; }
        [DataMember]
        public bool? VesComponentDualModeApplicable { get; set; }
        [DataMember]
        public bool? VesIceclass { get; set; }
        /// <summary>
        /// The wire name is this exact spelling, because DataMember takes the property name when
        /// Name is not given; renaming the property breaks existing payloads.
        /// </summary>
        [DataMember]
        public string VesShipsureVesrion { get; set; }
        [DataMember]
        public VesselDetail Vessel { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
    }
}
