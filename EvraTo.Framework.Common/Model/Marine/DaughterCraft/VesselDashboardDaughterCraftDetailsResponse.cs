using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class VesselDashboardDaughterCraftDetailsResponse
    {
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public int CertificateMandatoryODCount { get; set; }
        [DataMember]
        public int CertificateNonMandatoryODCount { get; set; }
        [DataMember]
        public int CertificateStopSailingODCount { get; set; }
        [DataMember]
        public int DefectOpenCount { get; set; }
        [DataMember]
        public int DefectOverdueCount { get; set; }
        [DataMember]
        public int InspectionFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionFindingOverdueCount { get; set; }
        [DataMember]
        public int? TotalOverDueCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int WOCurrentMonthOverdueCount { get; set; }
        [DataMember]
        public int WODueCount { get; set; }
        [DataMember]
        public int WOPriorOverdueCount { get; set; }
    }
}
