using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselBunkerDetails
    {
        [DataMember]
        public int? BntCapacity { get; set; }
        [DataMember]
        public decimal? BntSg { get; set; }
        [DataMember]
        public string BntName { get; set; }
        [DataMember]
        public decimal BntWeight { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool BntDeleted { get; set; }
        [DataMember]
        public string BntId { get; set; }
        [DataMember]
        public string BntType { get; set; }
        [DataMember]
        public string VctId { get; set; }
        [DataMember]
        public string VlkIdBunkerSubType { get; set; }
        [DataMember]
        public string VlkIdBunkerType { get; set; }
        [DataMember]
        public string VlkIdFreshWaterType { get; set; }
    }
}
