using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewContactDetailResponse
    {
        [DataMember]
        public string CcnNote { get; set; }
        [DataMember]
        public string CcnValue { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public bool CcnPrimary { get; set; }
        [DataMember]
        public bool CcnActive { get; set; }
        [DataMember]
        public string CcnId { get; set; }
        [DataMember]
        public string CcnLastValidatedBy { get; set; }
        [DataMember]
        public DateTime? CcnLastValidatedOn { get; set; }
        [DataMember]
        public string CcnUpdatedBy { get; set; }
        [DataMember]
        public DateTime CcnUpdatedOn { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public CountryDetails Country { get; set; }
        [DataMember]
        public CrewCommunicationTypeDetails CrewCommunicationType { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string LastValidatedBy { get; set; }
        [DataMember]
        public string NokId { get; set; }
        [DataMember]
        public string SourceAppId { get; set; }
    }
}
