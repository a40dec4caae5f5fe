using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class AuthorityCrewResponse
    {
        [DataMember]
        public string AuthorityName { get; set; }
        [DataMember]
        public int MappedCrewCount { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public decimal? SeqNumber { get; set; }
    }
}
