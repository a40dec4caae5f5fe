using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosseapassageEntity
    {
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string SpaWindForce { get; set; }
        [DataMember]
        public int SpaSteamD { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public int SpaDisToGr { get; set; }
        [DataMember]
        public int SpaSpeed { get; set; }
        [DataMember]
        public string LngCargoDies { get; set; }
        [DataMember]
        public string LngCargoMain { get; set; }
        [DataMember]
        public string SpaDo { get; set; }
        [DataMember]
        public string SpaDoDiesAlt { get; set; }
        [DataMember]
        public string SpaFoDiesAlt { get; set; }
        [DataMember]
        public string SpaFoMe { get; set; }
        [DataMember]
        public string SpaGoDiesAlt { get; set; }
        [DataMember]
        public string SpaGoMe { get; set; }
        [DataMember]
        public string SpaLngDiesAlt { get; set; }
        [DataMember]
        public string SpaLngMainEng { get; set; }
        [DataMember]
        public string SpaLsfoDiesAlt { get; set; }
        [DataMember]
        public string SpaLsfoMe { get; set; }
    }
}
