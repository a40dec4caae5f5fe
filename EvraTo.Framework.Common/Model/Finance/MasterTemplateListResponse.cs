using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MasterTemplateListResponse
    {
        [DataMember]
        public string Attribute { get; set; }
        [DataMember]
        public string CUR_ID { get; set; }
        [DataMember]
        public bool? HMI_Active { get; set; }
        [DataMember]
        public string HMI_Desc { get; set; }
        [DataMember]
        public string HMI_ID { get; set; }
        [DataMember]
        public string HMI_MasterName { get; set; }
        [DataMember]
        public string HMI_PeriodDesc { get; set; }
        [DataMember]
        public string SRC_CMP_ID { get; set; }
        [DataMember]
        public string SRC_COY_ID { get; set; }
    }
}
