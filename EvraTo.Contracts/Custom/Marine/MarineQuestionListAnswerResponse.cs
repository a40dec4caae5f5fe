using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Marine
{
    [DataContract]
    public class MarineQuestionListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
    }
}
