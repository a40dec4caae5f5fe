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
    public class InspectionDashboardStatisticDetail
    {
        [DataMember]
        public int TotalOmvInspectionCount { get; set; }
        [DataMember]
        public int TotalPscInspectionCount { get; set; }
        [DataMember]
        public int CocInspectionDueCount { get; set; }
        [DataMember]
        public int CocInspectionOverdueCount { get; set; }
        [DataMember]
        public string LastVIRInspectionId { get; set; }
        [DataMember]
        public int OpenOMVInspectionCount { get; set; }
        [DataMember]
        public int OpenPSCInspectionCount { get; set; }
        [DataMember]
        public int OpenVIRInspectionCount { get; set; }
        [DataMember]
        public int PSCDetaintionCount { get; set; }
        [DataMember]
        public string TotalOMVFindingCount { get; set; }
        [DataMember]
        public string TotalOMVRiskRating { get; set; }
        [DataMember]
        public string TotalPSCFindingCount { get; set; }
        [DataMember]
        public int TotalVIRInspectionCount { get; set; }
    }
}
