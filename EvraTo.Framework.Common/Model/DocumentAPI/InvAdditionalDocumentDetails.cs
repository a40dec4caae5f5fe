using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class InvAdditionalDocumentDetails
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
    }
}
