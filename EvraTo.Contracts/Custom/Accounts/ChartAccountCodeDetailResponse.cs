/*
 * Describes one account code from a chart. It holds a description, currency type and currency,
 * posting and type, the header, parent and detail ids, a display string, and its applicable
 * auxiliaries.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartAccountCodeDetailResponse
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        /// <summary>
        /// Nullable, so an account may carry no currency type; ChartCurrencyId is set separately.
        /// </summary>
        [DataMember]
        public ChartDetailCurrencyType? ChartCurrencyType { get; set; }
        [DataMember]
        public string ChartCurrencyId { get; set; }
        [DataMember]
        public string ChartPosting { get; set; }
        [DataMember]
        public string ChartType { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChartDetailParentId { get; set; }
        [DataMember]
        public string ChartDetailId { get; set; }
        /// <summary>
        /// Serialized under the exact name Auxiliries, since DataMember is given no Name; renaming
        /// the property changes the wire contract.
        /// </summary>
        [DataMember]
        public ApplicableAccountAuxiliaries Auxiliries { get; set; }
        [DataMember]
        public string ChartAccountDisplay { get; set; }
    }
}
