/*
 * Destination change record with a date, ETA, distances, an average speed, a comment, a new port,
 * and positions given in several numeric forms, serialized without logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ChangeInDestination
    {
        [DataMember]
        public string SpaDesc { get; set; }
        [DataMember]
        public DateTime? PoslistPosDate3 { get; set; }
        [DataMember]
        public float? PoslistPosDistGo { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public bool? SpaDeleted { get; set; }
        [DataMember]
        public float? SpaDistGo { get; set; }
        [DataMember]
        public float? SpaDistLog { get; set; }
        [DataMember]
        public float? SpaDisToGr { get; set; }
        [DataMember]
        public DateTime? SpaEtaDate { get; set; }
        /// <summary>
        /// Position parts appear in three forms: SpaLat1/2 and SpaLong1/2 as short?, SpaLat3 and
        /// SpaLong3 as strings, and SpaNewLat1-3 and SpaNewLong1-3 as decimal?. Nothing here
        /// converts between these forms or validates them.
        /// </summary>
        [DataMember]
        public short? SpaLat1 { get; set; }
        [DataMember]
        public short? SpaLat2 { get; set; }
        [DataMember]
        public short? SpaLong1 { get; set; }
        [DataMember]
        public short? SpaLong2 { get; set; }
        [DataMember]
        public decimal? SpaNewLat1 { get; set; }
        [DataMember]
        public decimal? SpaNewLat2 { get; set; }
        [DataMember]
        public decimal? SpaNewLat3 { get; set; }
        [DataMember]
        public decimal? SpaNewLong1 { get; set; }
        [DataMember]
        public decimal? SpaNewLong2 { get; set; }
        [DataMember]
        public decimal? SpaNewLong3 { get; set; }
        /// <summary>
        /// Nullable like the other dates, so absence is null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SpaOldEospDate { get; set; }
        [DataMember]
        public float? AvgSpeed { get; set; }
        [DataMember]
        public string SpaComment { get; set; }
        [DataMember]
        public string SpaLat3 { get; set; }
        [DataMember]
        public string SpaLong3 { get; set; }
        [DataMember]
        public string SpaPortNew { get; set; }
    }
}
