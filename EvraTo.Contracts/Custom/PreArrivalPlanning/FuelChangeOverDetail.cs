/*
 * Carries one fuel change-over record for a vessel and port call. It holds position values, date,
 * comment, high- and low-sulphur fuel and grade types with their tank ids, and the location. It
 * has no behaviour, and DataContractSerializer writes each [DataMember] property by name. Nullable
 * decimals and dates are marked nil when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PreArrivalPlanning
{
    [DataContract]
    public class FuelChangeOverDetail
    {
        [DataMember]
        public string SpaDesc { get; set; }
        /// <summary>
        /// SpaLat3 and SpaLong3 are strings while the SpaNew latitude and longitude parts are
        /// nullable decimals, so the two forms are separate fields and nothing here converts
        /// between them.
        /// </summary>
        [DataMember]
        public string SpaLat3 { get; set; }
        [DataMember]
        public string SpaLong3 { get; set; }
        [DataMember]
        public decimal? SpaNewLat1 { get; set; }
        [DataMember]
        public decimal? SpaNewLat2 { get; set; }
        [DataMember]
        public decimal? SpaNewLong1 { get; set; }
        [DataMember]
        public decimal? SpaNewLong2 { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public DateTime? ChangeOverDate { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string HighSulphurFuelType { get; set; }
        [DataMember]
        public string LowSulphurFuelType { get; set; }
        [DataMember]
        public string HighSulphurGradeType { get; set; }
        [DataMember]
        public string LowSulphurGradeType { get; set; }
        /// <summary>
        /// Non-nullable, so an absent element deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsOnAnchorage { get; set; }
        [DataMember]
        public string PortCallLocationId { get; set; }
        [DataMember]
        public string PortCallLocation { get; set; }
        /// <summary>
        /// FuelChangeOverType has one member, ChangeOverAtSea, which is also its zero value, so an
        /// object built without setting this property already reports ChangeOverAtSea.
        /// </summary>
        [DataMember]
        public FuelChangeOverType ChangeOverType { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string HighTankId { get; set; }
        [DataMember]
        public string LowTankId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
    }
}
