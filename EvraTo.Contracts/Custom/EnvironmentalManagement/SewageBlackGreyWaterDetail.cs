/*
 * Describes one sewage discharge record for a vessel and voyage: the method, time span, start and
 * end positions, port and berth, special area and coast distance, sewage type, speed, quantity,
 * valve and receiver. SewageTankDetail lists per-tank quantities, and most scalar members are
 * nullable, so parts left out arrive as null.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SewageBlackGreyWaterDetail
    {
        [DataMember]
        public string EndLatDirection { get; set; }
        [DataMember]
        public string EndLongDirection { get; set; }
        [DataMember]
        public string StartLatDirection { get; set; }
        [DataMember]
        public string StartLongDirection { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset method reads as the enum's zero value.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Each position has three parts, for example StartLatitudeDeg, StartLatitudeMin and
        /// StartLatDirection; the class stores them separately and computes no combined coordinate.
        /// </summary>
        [DataMember]
        public decimal? StartLatitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLatitudeMin { get; set; }
        [DataMember]
        public decimal? EndLatitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLatitudeMin { get; set; }
        [DataMember]
        public decimal? StartLongitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLongitudeMin { get; set; }
        [DataMember]
        public decimal? EndLongitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLongitudeMin { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string EntId { get; set; }
        /// <summary>
        /// EntCode is a required int defaulting to 0, beside the EntId string.
        /// </summary>
        [DataMember]
        public int EntCode { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Nullable bool: null means not stated, distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsDirectlyOverboard { get; set; }
        [DataMember]
        public string EalIdSpecialArea { get; set; }
        [DataMember]
        public string SpecialArea { get; set; }
        [DataMember]
        public decimal? DistanceFromNearestCoast { get; set; }
        [DataMember]
        public string EalIdSewageType { get; set; }
        [DataMember]
        public string SewageType { get; set; }
        [DataMember]
        public decimal? ShipSpeed { get; set; }
        [DataMember]
        public bool? IsApproveDischargeRate { get; set; }
        [DataMember]
        public decimal? DischargeQuantity { get; set; }
        [DataMember]
        public string ValveNumber { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ElrId { get; set; }
        [DataMember]
        public string DistanceDescription { get; set; }
        [DataMember]
        public string Receiver { get; set; }
        [DataMember]
        public string SpecialAreaDescription { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        /// <summary>
        /// Null unless set; each entry is a SewageTankDetailResponse with its own initial,
        /// discharge and final quantity.
        /// </summary>
        [DataMember]
        public List<SewageTankDetailResponse> SewageTankDetail { get; set; }
        /// <summary>
        /// Typed as object, so the serializer writes the runtime type with the value, and the
        /// receiving side has to recognise that type to read it back.
        /// </summary>
        [DataMember]
        public object DischargedType { get; set; }
        [DataMember]
        public bool IsSewageTreatmentFlagApproved { get; set; }
    }
}
