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
    public class ElectronicPayFileDetailsResponse
    {
        [DataMember]
        public DateTime GeneratedOn { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EpxId { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public bool? IsFileDownloaded { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public string ServerName { get; set; }
    }
}
