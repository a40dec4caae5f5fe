/*
 * Gives a chart header id and, for each of three recharge kinds (vessel, inter-company group and
 * client), an account id, account name, currency id and a ChartDetailCurrencyType value from the
 * shared enumeration.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RechargeDetailsFromChartHeaderResponse
    {
        /// <summary>
        /// With no Order set, DataContractSerializer writes members in alphabetical order, so the
        /// declaration order here does not affect the XML; each account is tied to its currency by
        /// name only.
        /// </summary>
        [DataMember]
        public string ChartHeaderClientRechargeAccountId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChartHeaderInterCoGroupRechargeAccountId { get; set; }
        [DataMember]
        public string ChartHeaderVesselRechargeAccountId { get; set; }
        [DataMember]
        public string ChartHeaderVesselRechargeAccountName { get; set; }
        [DataMember]
        public string ChartVesselRechargeCurrencyId { get; set; }
        /// <summary>
        /// The currency types are nullable enums, so an unset type arrives as null instead of as
        /// the enum's zero value. Each type goes with the currency id of the same recharge kind.
        /// </summary>
        [DataMember]
        public ChartDetailCurrencyType? ChartVesselRechargeCurrencyType { get; set; }
        [DataMember]
        public string ChartHeaderInterCoGroupRechargeAccountName { get; set; }
        [DataMember]
        public string ChartInterCoGroupRechargeCurrencyId { get; set; }
        [DataMember]
        public ChartDetailCurrencyType? ChartInterCoGroupRechargeCurrencyType { get; set; }
        [DataMember]
        public string ChartHeaderClientRechargeAccountName { get; set; }
        [DataMember]
        public string ChartClientRechargeCurrencyId { get; set; }
        [DataMember]
        public ChartDetailCurrencyType? ChartClientRechargeCurrencyType { get; set; }
    }
}
