/*
 * Serializable row of financial data: year and period as strings, scenario, company and account
 * codes, partner and custom fields, a value and an added date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class HfmFinancialDataResponse
    {
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public string Year { get; set; }
        [DataMember]
        public string Period { get; set; }
        [DataMember]
        public string Scenario { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string IPcPartner { get; set; }
        [DataMember]
        public string Custom1 { get; set; }
        [DataMember]
        public string Custom3 { get; set; }
        /// <summary>
        /// Value and DateAdded are nullable, so a row may carry no amount or date, and a null
        /// amount is not the same as 0.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public DateTime? DateAdded { get; set; }
    }
}
