using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedRiskAssessmentDetail
    {
        [DataMember]
        public List<HazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public List<RiskAssessmentDetail> RiskAssessments { get; set; }
    }
}
