/*
 * Search criteria for finding vessels by name or IMO number, with filters on accounting company
 * and management state.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselLookupSearchRequest
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool FetchOnlyActivatedAccountingCompanies { get; set; }
        [DataMember]
        public bool IsVesselInPurchasingManagement { get; set; }
        [DataMember]
        public bool IsVesselsCurrentlyInManagement { get; set; }
        /// <summary>
        /// These two filters are bool? so a caller can leave them null, unlike the plain bool
        /// flags, which read false when not sent.
        /// </summary>
        [DataMember]
        public bool? AvoidCoyIdCheck { get; set; }
        [DataMember]
        public bool? FetchOnlyActivatedCoys { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}
