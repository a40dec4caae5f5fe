using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormAssignmentLight
    {
        [DataMember]
        public string FormAssignmentId { get; set; }
        [DataMember]
        public string FormName { get; set; }
    }
}
