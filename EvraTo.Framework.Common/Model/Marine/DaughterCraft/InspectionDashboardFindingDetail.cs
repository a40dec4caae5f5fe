using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class InspectionDashboardFindingDetail
    {
        [DataMember]
        public int AuditPendingClosureCount { get; set; }
        [DataMember]
        public int DaughterOutstandingFindingCount { get; set; }
        [DataMember]
        public int DaughterOverdueFindingCount { get; set; }
        [DataMember]
        public int InspectionAuditFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionAuditFindingOverdueCount { get; set; }
        [DataMember]
        public int InspectionFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionFindingOverdueCount { get; set; }
        [DataMember]
        public int OpenActionsCount { get; set; }
        [DataMember]
        public int PendingClosureCount { get; set; }
        [DataMember]
        public int TotalInspectionAuditCount { get; set; }
        [DataMember]
        public int TotalInspectionCountWithoutAudit { get; set; }
    }
}
