using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalNoonVerificationComparisionData
    {
        [DataMember]
        public string EnhancedNoonReportId { get; set; }
        [DataMember]
        public string ComparisionReportDetails { get; set; }
        [DataMember]
        public DateTime? ReportUtcDateTime { get; set; }
    }
}
