using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class EventVerificationPreviousCommentsResponse
    {
        [DataMember]
        public string CrwName { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string PolId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
