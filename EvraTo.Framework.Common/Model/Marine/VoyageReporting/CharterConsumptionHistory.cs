using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CharterConsumptionHistory
    {
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string FuelTypeDescription { get; set; }
        [DataMember]
        public string HccId { get; set; }
        [DataMember]
        public decimal? HccValue { get; set; }
        [DataMember]
        public string HchId { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
