using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;

namespace EvraTo.Contracts.Custom.OfficeInspection
{
    [DataContract]
    public class OfficeInspectionMenuItem
    {
        [DataMember]
        public List<InspectionsFilter> InspectionStatus { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public DateTime? DateClosed { get; set; }
        [DataMember]
        public DateTime InspectionDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        [DataMember]
        public string LinkedDefectCount { get; set; }
        [DataMember]
        public string Location { get; set; }
    }
}
