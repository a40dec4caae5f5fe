using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardVesselModelValueDetail
    {
        [DataMember]
        public bool HasActiveOverride { get; set; }
        [DataMember]
        public string ModelDimensionId { get; set; }
        [DataMember]
        public string ModelDimensionName { get; set; }
        [DataMember]
        public decimal? ModelValue { get; set; }
        [DataMember]
        public string ModelValueColor { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
