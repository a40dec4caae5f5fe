using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CountryWarehouseMappingRequest
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DefWarehouseId { get; set; }
        [DataMember]
        public string PcwId { get; set; }
    }
}
