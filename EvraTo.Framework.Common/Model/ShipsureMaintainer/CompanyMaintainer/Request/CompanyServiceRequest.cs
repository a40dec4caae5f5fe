using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class CompanyServiceRequest
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmsId { get; set; }
        [DataMember]
        public string CmsUpdatedBy { get; set; }
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string CompType { get; set; }
        [DataMember]
        public string CssId { get; set; }
        [DataMember]
        public bool IsVettingRequired { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
