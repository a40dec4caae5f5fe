using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class CommunicationTypeDetail
    {
        [DataMember]
        public string CtcId { get; set; }
        [DataMember]
        public string CtyId { get; set; }
        [DataMember]
        public string CtyName { get; set; }
        [DataMember]
        public int? CtyPreferredSeq { get; set; }
        [DataMember]
        public string CtySatcom { get; set; }
        [DataMember]
        public string CtyType { get; set; }
    }
}
