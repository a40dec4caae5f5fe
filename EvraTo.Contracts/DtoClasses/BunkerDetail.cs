/*
 * Bunker record holding supply period, ship and supplier quantities, quality figures, sampling
 * details, related dates, status and ids, plus a list of per-fuel details and an attachment count.
 * Quantities mix float and decimal, so comparing ShipQuantity with SupplierQuantity needs an
 * explicit cast. Every member is serialized under its exact property name, PlkIdBunkerActivtyType
 * included, so renaming any of them changes the wire form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class BunkerDetail
    {
        [DataMember]
        public int AttachmentCount { get; set; }
        /// <summary>
        /// Null when the member is absent. AttachmentCount is a separate int and is not derived
        /// from any list here.
        /// </summary>
        [DataMember]
        public List<POSBunkeringFuelDetailResponse> BunkeringFuelDetail { get; set; }
        [DataMember]
        public DateTime? SupplyStarted { get; set; }
        [DataMember]
        public decimal? PbnLcv { get; set; }
        [DataMember]
        public DateTime? DateSampleSent { get; set; }
        [DataMember]
        public float? Density { get; set; }
        [DataMember]
        public DateTime? NonCourierDate { get; set; }
        [DataMember]
        public bool? OilGradeTypeIsHighSulphur { get; set; }
        [DataMember]
        public bool? PbnDeleted { get; set; }
        [DataMember]
        public decimal? PbnViscosity { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// float holds about seven significant digits, so a quantity such as 1234.567 can be stored
        /// as a nearby binary value, while the decimal SupplierQuantity keeps it exact.
        /// </summary>
        [DataMember]
        public float? ShipQuantity { get; set; }
        [DataMember]
        public float? SulphurBdmPercent { get; set; }
        [DataMember]
        public decimal? SulphurLab { get; set; }
        [DataMember]
        public decimal? SupplierQuantity { get; set; }
        [DataMember]
        public DateTime? SupplyEnded { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public string PlkIdBunkerActivtyType { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
        [DataMember]
        public string LubOilGradeType { get; set; }
        [DataMember]
        public string NonCourierName { get; set; }
        [DataMember]
        public string MarpolNo { get; set; }
        [DataMember]
        public string SupplierOrBargeSampleNo { get; set; }
        [DataMember]
        public string EalIdStatus { get; set; }
        [DataMember]
        public DateTime? EospDate { get; set; }
        [DataMember]
        public DateTime? CutOffDate { get; set; }
        [DataMember]
        public DateTime? FaopDate { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PbnId { get; set; }
    }
}
