/*
 * Carries the options for a chart account detail query: a posting value, several bool restrictions
 * that read as false when omitted, an optional account type, and a list of filters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts.V2
{
    [DataContract]
    public class ChartAccountDetailRequestV2
    {
        [DataMember]
        public string ChdPosting { get; set; }
        [DataMember]
        public bool FetchOnlyActiveAccounts { get; set; }
        [DataMember]
        public bool IsForEntityCrewInvoice { get; set; }
        [DataMember]
        public bool IsPayingAccount { get; set; }
        [DataMember]
        public bool RestrictControlAccounts { get; set; }
        [DataMember]
        public bool RestrictRetEarningsAccounts { get; set; }
        /// <summary>
        /// ChartAccountType is a nullable enum, so null stands apart from every defined enum value,
        /// including the one at zero.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.ChartDetailAccountType? ChartAccountType { get; set; }
        /// <summary>
        /// Filters may be null or empty; each ChartDetailFilter carries its own account id list,
        /// currencies and chart header.
        /// </summary>
        [DataMember]
        public List<ChartDetailFilter> Filters { get; set; }
        [DataMember]
        public bool IsDebtorAccountRequired { get; set; }
        [DataMember]
        public bool IsRecoveryLine { get; set; }
    }
}
