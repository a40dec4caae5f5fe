using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VatBatchStatusResponse
    {
        [DataMember]
        public string Accounts { get; set; }
        [DataMember]
        public DateTime BatchCreationDate { get; set; }
        [DataMember]
        public string BatchId { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? IsCommit { get; set; }
        [DataMember]
        public bool IsReportAvailable { get; set; }
        [DataMember]
        public DateTime ReportingMonth { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
    }
}
