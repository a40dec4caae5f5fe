using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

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
