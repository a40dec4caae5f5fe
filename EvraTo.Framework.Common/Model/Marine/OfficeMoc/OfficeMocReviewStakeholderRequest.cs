using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMocReviewStakeholderRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string MsaId { get; set; }
    }
}
