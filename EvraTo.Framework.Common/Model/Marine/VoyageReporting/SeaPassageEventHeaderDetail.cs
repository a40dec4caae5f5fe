using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SeaPassageEventHeaderDetail
    {
        [DataMember]
        public string BusinessTime { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public bool IsIdl { get; set; }
        [DataMember]
        public decimal? NewShipTime { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public DateTime? PreviousEventDate { get; set; }
        [DataMember]
        public string SecurityLevel { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public string SteamTime { get; set; }
        [DataMember]
        public decimal? TimeZoneClock { get; set; }
        [DataMember]
        public string Utc { get; set; }
    }
}
