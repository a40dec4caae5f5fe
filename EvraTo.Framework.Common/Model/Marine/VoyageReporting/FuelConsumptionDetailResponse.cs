using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class FuelConsumptionDetailResponse
    {
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public decimal? PerDayAverage { get; set; }
        [DataMember]
        public string PlkIdRobType { get; set; }
        [DataMember]
        public decimal? PpeValue { get; set; }
    }
}
