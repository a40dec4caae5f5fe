using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormGroupLight
    {
        [DataMember]
        public string FormGroupId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string GroupTableId { get; set; }
        [DataMember]
        public string GroupingId { get; set; }
    }
}
