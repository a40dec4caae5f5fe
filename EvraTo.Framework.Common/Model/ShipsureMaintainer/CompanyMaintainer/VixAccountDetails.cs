using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.ShipCoreSetup;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VixAccountDetails
    {
        [DataMember]
        public VixBankDetail BankDetail { get; set; }
        [DataMember]
        public string VettingRequestId { get; set; }
        [DataMember]
        public bool IsChildBank { get; set; }
        [DataMember]
        public VixBankDetail ChildBankDetails { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public VixBankDetail RequestedChanges { get; set; }
        [DataMember]
        public string CmbIdChildBank { get; set; }
        [DataMember]
        public string VettingStatus { get; set; }
        [DataMember]
        public string VettingStatusShortCode { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VixBankDetailId { get; set; }
        [DataMember]
        public bool IsChangeHistory { get; set; }
    }
}
