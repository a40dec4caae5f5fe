/*
 * Describes an internal waste transfer between two tanks: the tanks and their types, the period,
 * start and end positions, port and berth, quantities before and after in each tank, and the
 * method and chemical used.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class InternalWasteDischarge
    {
        [DataMember]
        public string FromTankId { get; set; }
        [DataMember]
        public string ToTankId { get; set; }
        /// <summary>
        /// Each position's direction is a separate string, and the matching degree and minute
        /// values below are nullable decimals; nothing here keeps the three parts consistent.
        /// </summary>
        [DataMember]
        public string EndLatIndicator { get; set; }
        [DataMember]
        public string EndLongIndicator { get; set; }
        [DataMember]
        public string StartLatIndicator { get; set; }
        [DataMember]
        public string StartLongIndicator { get; set; }
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// The degree and minute fields are not listed in start-then-end order, so match them by
        /// name when mapping.
        /// </summary>
        [DataMember]
        public decimal? EndLatDegree { get; set; }
        [DataMember]
        public decimal? EndLatMin { get; set; }
        [DataMember]
        public decimal? StartLongMin { get; set; }
        [DataMember]
        public decimal? EndLongDegree { get; set; }
        [DataMember]
        public decimal? EndLongMin { get; set; }
        [DataMember]
        public decimal? StartLongDegree { get; set; }
        [DataMember]
        public decimal? StartLatMin { get; set; }
        [DataMember]
        public decimal? StartLatDegree { get; set; }
        /// <summary>
        /// The four tank quantities are non-nullable decimals, so an unset quantity reads 0 and
        /// cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal FromTankInitialQty { get; set; }
        [DataMember]
        public decimal FromTankFinalQty { get; set; }
        [DataMember]
        public decimal ToTankInitialQty { get; set; }
        [DataMember]
        public decimal ToTankFinalQty { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool IsTankCleaned { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string ChemicalType { get; set; }
        [DataMember]
        public string EalIdMethodApplied { get; set; }
        [DataMember]
        public string MethodApplied { get; set; }
        [DataMember]
        public string FromTank { get; set; }
        /// <summary>
        /// TankTypeId exists alongside the separate FromTankTypeId and ToTankTypeId; each is its
        /// own member on the wire, and setting one does not set the others.
        /// </summary>
        [DataMember]
        public string TankTypeId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string FromTankTypeId { get; set; }

        [DataMember]
        public string ToTankTypeId { get; set; }
    }
}
