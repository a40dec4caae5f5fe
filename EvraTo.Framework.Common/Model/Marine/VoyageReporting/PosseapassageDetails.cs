using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosseapassageDetails
    {
        [DataMember]
        public decimal? SpaDo { get; set; }
        [DataMember]
        public decimal? SpaDoDiesAlt { get; set; }
        [DataMember]
        public decimal? SpaFoDiesAlt { get; set; }
        [DataMember]
        public decimal? SpaFoMe { get; set; }
        [DataMember]
        public decimal? SpaGoDiesAlt { get; set; }
        [DataMember]
        public decimal? SpaGoMe { get; set; }
        [DataMember]
        public decimal? SpaLsfoDiesAlt { get; set; }
        [DataMember]
        public decimal? SpaLsfoMe { get; set; }
        [DataMember]
        public decimal? SpaSteamD { get; set; }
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
        [DataMember]
        public decimal? SpaSpeed { get; set; }
        [DataMember]
        public decimal? SpaDisToGr { get; set; }
    }
}
