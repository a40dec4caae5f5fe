using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class QuestionListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ListName { get; set; }
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string MqlId { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
    }
}
