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
    public class AccCompanySearchRequest
    {
        [DataMember]
        public string AccCmpId { get; set; }
        [DataMember]
        public string AccCmpName { get; set; }
        [DataMember]
        public bool FetInActvCoy { get; set; }
        [DataMember]
        public bool IsQuckSer { get; set; }
        [DataMember]
        public string VessName { get; set; }
    }
}
