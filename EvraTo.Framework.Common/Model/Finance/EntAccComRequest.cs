using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntAccComRequest
    {
        [DataMember]
        public AccCompanySearchRequest AccCompanySearchRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
