/*
 * Holds the navigation part of a report: position, course, speed, distances, times and ETA, crew
 * and passenger counts, route change data, security text and comments. Every member is serialized.
 * Almost every value is nullable, so a missing entry stays null. IsNoon is the only non-nullable
 * member, and when its element is absent it deserializes as false. Positions are held twice: as
 * the Lat1/Lat2/Lat3 and Long1/Long2/Long3 parts, and as the decimal SpaNewLat and SpaNewLong
 * pairs.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportNavigation
    {
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string SpaDesc { get; set; }
        /// <summary>
        /// Lat3 and Long3 are strings while their sibling parts are short, so this contract puts no
        /// format or range on the third part.
        /// </summary>
        [DataMember]
        public string Lat3 { get; set; }
        [DataMember]
        public string Long3 { get; set; }
        [DataMember]
        public float? BreakTimeD { get; set; }
        [DataMember]
        public float? Course { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public decimal? DistanceByEngine { get; set; }
        [DataMember]
        public float? DistGo { get; set; }
        [DataMember]
        public float? DistLog { get; set; }
        [DataMember]
        public float? DisToGr { get; set; }
        [DataMember]
        public DateTime? RenteviaEntryDate { get; set; }
        [DataMember]
        public DateTime? RenteviaExitDate { get; set; }
        [DataMember]
        public DateTime? EtaDate { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// Lat1, Lat2, Long1 and Long2 are nullable shorts, so each part can hold only -32768
        /// through 32767.
        /// </summary>
        [DataMember]
        public short? Lat1 { get; set; }
        [DataMember]
        public short? Lat2 { get; set; }
        [DataMember]
        public short? Long1 { get; set; }
        [DataMember]
        public short? Long2 { get; set; }
        [DataMember]
        public decimal? NewShipTime { get; set; }
        [DataMember]
        public float? OutServD { get; set; }
        /// <summary>
        /// ShipTime is an int while NewShipTime is a decimal. They are separate members, and
        /// nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public int? ShipTime { get; set; }
        /// <summary>
        /// The SpaNew coordinate parts are decimal, unlike the short Lat and Long parts, so they
        /// can carry fractional values.
        /// </summary>
        [DataMember]
        public decimal? SpaNewLat1 { get; set; }
        [DataMember]
        public decimal? SpaNewLat2 { get; set; }
        [DataMember]
        public decimal? SpaNewLong1 { get; set; }
        [DataMember]
        public decimal? SpaNewLong2 { get; set; }
        [DataMember]
        public bool? SpaRouteChanged { get; set; }
        [DataMember]
        public float? Speed { get; set; }
        [DataMember]
        public decimal? SpeedOverGround { get; set; }
        [DataMember]
        public float? SteamD { get; set; }
        [DataMember]
        public decimal? TimeZoneClock { get; set; }
        [DataMember]
        public DateTime? SpaFuelChangeOverEndDateTime { get; set; }
        [DataMember]
        public DateTime? SpaFuelChangeOverStartDateTime { get; set; }
        [DataMember]
        public decimal? SpaDisByECDIS { get; set; }
        [DataMember]
        public int? TotalCrewCount { get; set; }
        [DataMember]
        public int? TotalPassengerCount { get; set; }
        /// <summary>
        /// IdldoMecp is a nullable byte, so its range is 0 through 255.
        /// </summary>
        [DataMember]
        public byte? IdldoMecp { get; set; }
        [DataMember]
        public string SpaSecurity { get; set; }
        [DataMember]
        public bool IsNoon { get; set; }
        [DataMember]
        public string PlkIdRouteChangeReason { get; set; }
        [DataMember]
        public string SpaComment { get; set; }
        /// <summary>
        /// ActualPrevDistanceTravelled and TotalCharterDistance are float, while DistanceByEngine
        /// and SpaDisByECDIS are decimal, so comparing these distances needs a cast.
        /// </summary>
        [DataMember]
        public float? ActualPrevDistanceTravelled { get; set; }
        [DataMember]
        public float? TotalCharterDistance { get; set; }
    }
}
