using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class TransferFileData
    {
        [DataMember]
        public DateTime generatedOn { get; set; }
        [DataMember]
        public string epxId { get; set; }
        [DataMember]
        public string fileType { get; set; }
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string payRunNo { get; set; }
    }
}
