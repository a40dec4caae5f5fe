using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankLubeOilDetails
    {
        [DataMember]
        public int TloCapacity { get; set; }
        [DataMember]
        public decimal TloSg { get; set; }
        [DataMember]
        public string TloName { get; set; }
        [DataMember]
        public decimal TloWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public bool TloDeleted { get; set; }
        [DataMember]
        public string TloId { get; set; }
        [DataMember]
        public string TloService { get; set; }
        [DataMember]
        public string VctId { get; set; }
        [DataMember]
        public string VlkIdLubOiltype { get; set; }
    }
}
