/*
 * Filters crew earning and deduction summaries by vessel, client, transaction month and account
 * status.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Codes
{
    [DataContract]
    public class OBCrewEarningDeductionSummaryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from the enum's zero value.
        /// </summary>
        [DataMember]
        public OBAccountStatus? AccountStatus { get; set; }
    }
}
