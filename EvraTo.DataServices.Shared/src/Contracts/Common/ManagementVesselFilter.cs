/*
 * Filters a search for managed vessels by accounting company, vessel name and vessel types. Its
 * switches narrow the result to current, purchasing-managed or activated entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ManagementVesselFilter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsVesselsCurrentlyInManagement { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool FetchOnlyActivatedAccountingCompanies { get; set; }
        [DataMember]
        public bool IsVesselInPurchasingManagement { get; set; }
        /// <summary>
        /// These bool? members have three states: null, true and false. The plain bool members read
        /// as false when not sent.
        /// </summary>
        [DataMember]
        public bool? AvoidCoyIdCheck { get; set; }
        [DataMember]
        public bool? IsPFDLoy { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public bool? FetchOnlyActivatedCoys { get; set; }
        [DataMember]
        public bool IsFetchActiveUserResVessel { get; set; }
        [DataMember]
        public List<string> VesselTypes { get; set; }
    }
}
