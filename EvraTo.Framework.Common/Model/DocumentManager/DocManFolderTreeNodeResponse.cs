using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManFolderTreeNodeResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public bool? IsInheritFromParent { get; set; }
        [DataMember]
        public bool? IsAutoDownload { get; set; }
    }
}
