/*
 * Describes an open contract row with account, company, contract number, currency, order, product,
 * supplier and id strings, start and end dates, and a length with its period name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class VesLeavingMgmtOpenContractDetailsResponse
    {
        /// <summary>
        /// ContractLength is a plain int held alongside ContractLengthPeriodName, and this class
        /// does not derive it from the dates.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string Acc_Desc { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string ContractNumber { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// EndDate and StartDate are not nullable, so each defaults to DateTime.MinValue when
        /// unset.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string Product { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string VCS_ID { get; set; }
        [DataMember]
        public string ContractLengthPeriodName { get; set; }
    }
}
