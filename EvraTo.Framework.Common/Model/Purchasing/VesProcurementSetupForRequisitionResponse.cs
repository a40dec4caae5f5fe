using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesProcurementSetupForRequisitionResponse
    {
        [DataMember]
        public string ConsumablePrefId { get; set; }
        [DataMember]
        public List<DefaultHomePortResponse> DefaultHomePortResponse { get; set; }
        [DataMember]
        public string SparePartPrefId { get; set; }
    }
}
