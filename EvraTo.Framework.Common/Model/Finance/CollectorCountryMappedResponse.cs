using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CollectorCountryMappedResponse
    {
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryDesc { get; set; }
        [DataMember]
        public string CucmId { get; set; }
    }
}
