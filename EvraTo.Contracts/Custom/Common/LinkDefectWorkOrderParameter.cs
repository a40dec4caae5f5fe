using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkDefectWorkOrderParameter
    {
        [DataMember]
        public LinkedModuleDetailRequest LinkedModuleRequest { get; set; }
        [DataMember]
        public bool ShowUnlinkButton { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool ShowLinkTypeTag { get; set; }
        [DataMember]
        public bool IsFinalSave { get; set; }
        [DataMember]
        public string TagText { get; set; }
        [DataMember]
        public bool CanUnlinkCocDefect { get; set; }
        [DataMember]
        public bool IsFinalDelete { get; set; }
        [DataMember]
        public bool ShowActionTitle { get; set; }
        [DataMember]
        public string ActionTitle { get; set; }
        [DataMember]
        public VesModuleAssociationDetail Association { get; set; }
        [DataMember]
        public List<string> DefectIds { get; set; }
        [DataMember]
        public Action<bool> OnDefectMappingSaved { get; set; }
        [DataMember]
        public Action<object> OnDefectSelected { get; set; }
        [DataMember]
        public bool IsSingleSelect { get; set; }
    }
}
