/*
 * Holds sea-passage consumption and passage figures for one record as a data contract. Most
 * per-engine fuel values are float and the Lng ones are decimal, so arithmetic mixing the two
 * groups needs an explicit cast, because C# has no implicit conversion between float and decimal.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosseapassageDetails
    {
        [DataMember]
        public float? SpaDo { get; set; }
        [DataMember]
        public float? SpaDoDiesAlt { get; set; }
        [DataMember]
        public float? SpaFoDiesAlt { get; set; }
        [DataMember]
        public float? SpaFoMe { get; set; }
        [DataMember]
        public float? SpaGoDiesAlt { get; set; }
        [DataMember]
        public float? SpaGoMe { get; set; }
        [DataMember]
        public float? SpaLsfoDiesAlt { get; set; }
        [DataMember]
        public float? SpaLsfoMe { get; set; }
        [DataMember]
        public float? SpaSteamD { get; set; }
        [DataMember]
        public decimal? LngCargoDies { get; set; }
        [DataMember]
        public decimal? LngCargoMain { get; set; }
        [DataMember]
        public decimal? SpaLngDiesAlt { get; set; }
        [DataMember]
        public decimal? SpaLngMainEng { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string SpaWindForce { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        /// <summary>
        /// SpaSpeed is decimal? here but int on PosseapassageEntity, and SpaDisToGr is int here but
        /// int? there. Copying between the two classes must therefore handle null, and casting
        /// decimal to int truncates the fraction, so 12.7 becomes 12.
        /// </summary>
        [DataMember]
        public decimal? SpaSpeed { get; set; }
        [DataMember]
        public int SpaDisToGr { get; set; }
    }
}
