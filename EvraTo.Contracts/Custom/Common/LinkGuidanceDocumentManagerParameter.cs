using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkGuidanceDocumentManagerParameter
    {
        [DataMember]
        public bool ShowUnlinkButton { get; set; }
        [DataMember]
        public LinkedModuleDetailRequest LinkedModuleRequest { get; set; }
        [DataMember]
        public bool ShowLinkTypeTag { get; set; }
        [DataMember]
        public string TagText { get; set; }
        [DataMember]
        public bool ShowActionTitle { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ActionTitle { get; set; }
        [DataMember]
        public List<string> DmfIds { get; set; }
        [DataMember]
        public bool IsFinalDelete { get; set; }
        [DataMember]
        public bool IsFinalSave { get; set; }
        [DataMember]
        public bool IsMultiSelect { get; set; }
        [DataMember]
        public Action<object> OnGuidanceDocumentsSelected { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string OnGuidanceDocumentsMappingSaved { get; set; }
    }
}
