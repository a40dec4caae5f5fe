using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SaveMaintainerRiskAssessmentDetailRequest
    {
        [DataMember]
        public List<MaintainerHazardDetail> AdditionalHazardDetailList { get; set; }
        [DataMember]
        public List<MaintainerRiskAssessmentDetail> RiskAssessmentDetailList { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}
