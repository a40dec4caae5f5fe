using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class FetchCrewExperiencesRequest
    {
        [DataMember]
        public string CrewId { get; set; }
    }
}
