/*
 * Carries one voyage row as a data contract: measurements held as nullable float, decimal and int
 * values, a pair of dates, string ids and port names, a nested Poslist record and a list of
 * missing-attribute entries. Every property is a [DataMember], and nothing here computes anything,
 * so values such as TotalConsumption arrive as stored and are not derived from the per-fuel
 * members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SEEMPVoyageDetail
    {
        [DataMember]
        public bool IsSeapassage { get; set; }
        /// <summary>
        /// Starts null, as do the other reference members, because nothing initializes it.
        /// </summary>
        [DataMember]
        public List<SEEMPVoageAttributeDetail> MissingVoyageAttributeData { get; set; }
        /// <summary>
        /// Members mix float? and decimal?, and C# has no implicit conversion between the two, so
        /// code summing them must cast. Lifted arithmetic returns null if any operand is null; for
        /// example, 12.5f + null gives null.
        /// </summary>
        [DataMember]
        public float? SvdAeFuelCon { get; set; }
        [DataMember]
        public float? SvdAePwrOut { get; set; }
        [DataMember]
        public float? SvdAerunHrs { get; set; }
        [DataMember]
        public decimal? SvdAncHrs { get; set; }
        [DataMember]
        public decimal? SvdBall { get; set; }
        [DataMember]
        public float? SvdBoilFuelCons { get; set; }
        [DataMember]
        public float? SvdCargo { get; set; }
        [DataMember]
        public float? SvdDisEngine { get; set; }
        [DataMember]
        public float? SvdDistPassage { get; set; }
        [DataMember]
        public float? SvdDrft { get; set; }
        [DataMember]
        public decimal? SvdLngFuelCons { get; set; }
        [DataMember]
        public float? SvdMeFuelCon { get; set; }
        [DataMember]
        public float? SvdMePwrOut { get; set; }
        [DataMember]
        public float? SvdMerunHrs { get; set; }
        [DataMember]
        public int? SvdNoRecs { get; set; }
        [DataMember]
        public decimal? SvdPropEng { get; set; }
        [DataMember]
        public float? SvdPropPitch { get; set; }
        [DataMember]
        public float? SvdRevPer1000 { get; set; }
        [DataMember]
        public float? SvdShftPwrOut { get; set; }
        [DataMember]
        public float? SvdShftRunHrs { get; set; }
        [DataMember]
        public float? SvdSlip { get; set; }
        [DataMember]
        public float? SvdSludge { get; set; }
        [DataMember]
        public float? SvdTrmStrn { get; set; }
        [DataMember]
        public float? SvdTurbPwrOut { get; set; }
        [DataMember]
        public float? SvdTurbRunHrs { get; set; }
        [DataMember]
        public float? SvdVoyHrs { get; set; }
        [DataMember]
        public decimal? SvdWindDir { get; set; }
        [DataMember]
        public decimal? SvdWindForce { get; set; }
        /// <summary>
        /// Nested record of charter and port strings plus a nullable voyage number; PosPortFrom and
        /// PosPortTo below are separate strings that nothing here keeps in step with it.
        /// </summary>
        [DataMember]
        public SEEMPVoyageDetailTypes.Poslist Poslist { get; set; }
        [DataMember]
        public decimal? SvdBreakHrs { get; set; }
        [DataMember]
        public decimal? SvdDoFuelCons { get; set; }
        [DataMember]
        public decimal? SvdFoFuelCons { get; set; }
        [DataMember]
        public decimal? SvdGoFuelCons { get; set; }
        [DataMember]
        public decimal? SvdLngcargoFuelCons { get; set; }
        [DataMember]
        public decimal? SvdLsfoFuelCons { get; set; }
        /// <summary>
        /// Both dates are nullable and independent, and nothing here orders them relative to each
        /// other.
        /// </summary>
        [DataMember]
        public DateTime? SvdPosDate1 { get; set; }
        [DataMember]
        public DateTime? SvdPosDate2 { get; set; }
        [DataMember]
        public decimal? TotalConsumption { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PoslistChtId { get; set; }
        [DataMember]
        public string PoslistPlaId { get; set; }
        [DataMember]
        public string PosPortFrom { get; set; }
        [DataMember]
        public string PosPortTo { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public decimal? SvdCharterSpeed { get; set; }
        [DataMember]
        public string SvdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Plain bool, so a payload that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool SvdDelete { get; set; }
    }
}
