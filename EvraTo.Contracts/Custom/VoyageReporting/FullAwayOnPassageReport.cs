/*
 * Holds the figures of one full-away-on-passage report: the report date, remaining-on-board fuel,
 * oil and fresh water, total revolutions, departure drafts, per-unit figures for main engines and
 * diesel generators, and running-hour totals for other generators.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class FullAwayOnPassageReport
    {
        /// <summary>
        /// Every member is non-nullable, so an unset figure serializes as 0 and an unset date as
        /// DateTime.MinValue. A zero reading therefore cannot be told apart from a missing one.
        /// </summary>
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public float RemainingOnBoardFuelOil { get; set; }
        [DataMember]
        public float RemainingOnBoardLowSulphurFuelOil { get; set; }
        [DataMember]
        public float RemainingOnBoardDieselOil { get; set; }
        [DataMember]
        public float RemainingOnBoardGasOil { get; set; }
        [DataMember]
        public float RemainingOnBoardFreshWaterDomestic { get; set; }
        [DataMember]
        public float RemainingOnBoardFreshWaterTechnical { get; set; }
        [DataMember]
        public float TotalRevolution { get; set; }
        [DataMember]
        public float DraftForeOnDepature { get; set; }
        [DataMember]
        public float DraftAftOnDeparture { get; set; }
        [DataMember]
        public float DraftMeanOnDeparture { get; set; }
        /// <summary>
        /// There are slots for exactly two main engines and four diesel generators; figures for any
        /// further units have no member here.
        /// </summary>
        [DataMember]
        public float MainEngineOne { get; set; }
        [DataMember]
        public float MainEngineTwo { get; set; }
        [DataMember]
        public float DieselGeneratorOne { get; set; }
        [DataMember]
        public float DieselGeneratorTwo { get; set; }
        [DataMember]
        public float DieselGeneratorThree { get; set; }
        [DataMember]
        public float DieselGeneratorFour { get; set; }
        [DataMember]
        public float FWGRunningHoursTotal { get; set; }
        [DataMember]
        public float ShaftGenRunningHoursTotal { get; set; }
        [DataMember]
        public float TurboAltRunningHoursTotal { get; set; }
    }
}
