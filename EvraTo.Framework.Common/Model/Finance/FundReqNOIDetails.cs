using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqNOIDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsNOIDashboard { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string VeiId { get; set; }
    }
}
