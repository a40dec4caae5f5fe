using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosCharterHistory
    {
        [DataMember]
        public decimal? HchCargoBoilOff { get; set; }
        [DataMember]
        public decimal? HchDo { get; set; }
        [DataMember]
        public decimal? HchFo { get; set; }
        [DataMember]
        public decimal? HchGo { get; set; }
        [DataMember]
        public decimal? HchLng { get; set; }
        [DataMember]
        public decimal? HchLsfo { get; set; }
        [DataMember]
        public List<object> FuelConsumptionDetails { get; set; }
        [DataMember]
        public decimal? HchAvgSpeed { get; set; }
        [DataMember]
        public DateTime? HchOrderUpdatedDate { get; set; }
        [DataMember]
        public DateTime? HchOrderUpdatedToDate { get; set; }
        [DataMember]
        public decimal? HchRpm { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string HchComment { get; set; }
        [DataMember]
        public bool HchDeleted { get; set; }
        [DataMember]
        public string HchId { get; set; }
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
    }
}
