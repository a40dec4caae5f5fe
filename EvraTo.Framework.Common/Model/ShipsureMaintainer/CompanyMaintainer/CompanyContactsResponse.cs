using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyContactsResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
