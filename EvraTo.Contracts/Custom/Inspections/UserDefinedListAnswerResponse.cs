using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class UserDefinedListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string RiskRatingValue { get; set; }
        [DataMember]
        public bool IsFindingRequired { get; set; }
        [DataMember]
        public string ListName { get; set; }
    }
}
