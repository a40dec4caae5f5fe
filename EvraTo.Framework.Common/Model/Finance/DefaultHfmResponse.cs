using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DefaultHfmResponse
    {
        [DataMember]
        public string DhmHfmC1 { get; set; }
        [DataMember]
        public string DhmHfmC1Desc { get; set; }
        [DataMember]
        public string DhmHfmC3 { get; set; }
        [DataMember]
        public string DhmHfmC3Desc { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string DhmId { get; set; }
    }
}
