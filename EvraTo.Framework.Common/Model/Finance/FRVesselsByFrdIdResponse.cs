using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRVesselsByFrdIdResponse
    {
        [DataMember]
        public string ChartName { get; set; }
        [DataMember]
        public string ClientChartName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
