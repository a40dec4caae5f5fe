using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddEditDefaultHfmRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DhmHfmC1 { get; set; }
        [DataMember]
        public string DhmHfmC3 { get; set; }
        [DataMember]
        public string DhmId { get; set; }
    }
}
