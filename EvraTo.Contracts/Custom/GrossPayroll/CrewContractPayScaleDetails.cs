/*
 * One pay scale item on a crew contract, with its codes, name, column number and value, valid
 * between WageStartDate and WageEndDate. Both dates and the value are nullable, so either date
 * bound can be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractPayScaleDetails
    {
        [DataMember]
        public string PSN_Code { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PswId { get; set; }
        [DataMember]
        public string ColNo { get; set; }
        [DataMember]
        public string PSN_Name { get; set; }
        [DataMember]
        public DateTime? WageStartDate { get; set; }
        [DataMember]
        public DateTime? WageEndDate { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
    }
}
