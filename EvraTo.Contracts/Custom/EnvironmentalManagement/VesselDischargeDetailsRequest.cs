/*
 * Asks for a vessel's discharge records between two required dates, with optional criteria: type
 * codes, status ids and status enums, an inactive flag, annexure, method, logbook type and an
 * attachment requirement.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class VesselDischargeDetailsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<int> DischargeTypeCodes { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public bool? Inactive { get; set; }
        [DataMember]
        public string AnnexureId { get; set; }
        /// <summary>
        /// Nullable here so the request can leave the method unset, whereas the response's
        /// DischargeMethod is non-nullable.
        /// </summary>
        [DataMember]
        public DischargeMethod? DischargeMethod { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public List<EnvironmentalStatus> Status { get; set; }
        [DataMember]
        public bool AttachmentRequired { get; set; }
    }
}
