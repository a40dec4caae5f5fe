using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class InspectionTypesMandatoryDetails
    {
        [DataMember]
        public bool IsNextVisitDueEnabled { get; set; }
        [DataMember]
        public bool IsNextVisitDueMandatory { get; set; }
        [DataMember]
        public bool IsNextVisitDueVisible { get; set; }
        [DataMember]
        public bool IsReordPurposeLableVisible { get; set; }
    }
}
