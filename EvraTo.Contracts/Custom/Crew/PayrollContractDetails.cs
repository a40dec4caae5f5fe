/*
 * Carries one line of a payroll contract: the contract id and type, an item name with its value
 * held as a string, and the issue date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayrollContractDetails
    {
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string ContractItemName { get; set; }
        [DataMember]
        public string ContractLineValue { get; set; }
        /// <summary>
        /// This DateTime is non-nullable, so a date the sender leaves unset defaults to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DateIssued { get; set; }
    }
}
