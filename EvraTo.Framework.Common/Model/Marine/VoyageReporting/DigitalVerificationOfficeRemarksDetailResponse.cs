using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationOfficeRemarksDetailResponse
    {
        [DataMember]
        public string ApprovalRemarks { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string RoleNameApprovedBy { get; set; }
        [DataMember]
        public string UsrNameApprovedBy { get; set; }
    }
}
