/*
 * One payroll service record for a crew member: payroll status identifiers and descriptions, start
 * and end dates, vessel, rank, contract identifier, and leaver and employment-record flags.
 * Underscored names such as PPC_ID and Start_Date are serialized exactly as written, and both
 * flags default to false when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewMultiServicePayrollDetail
    {
        [DataMember]
        public string PayrollStatusId { get; set; }
        [DataMember]
        public string PPC_ID { get; set; }
        [DataMember]
        public string SET_ID { get; set; }
        [DataMember]
        public string STS_ID { get; set; }
        [DataMember]
        public string STS_Description { get; set; }
        [DataMember]
        public DateTime? Start_Date { get; set; }
        [DataMember]
        public DateTime? End_Date { get; set; }
        [DataMember]
        public string Vessel_Name { get; set; }
        [DataMember]
        public string Rank_Description { get; set; }
        [DataMember]
        public string Rank_ShortCode { get; set; }
        [DataMember]
        public string PayrollStatusDescription { get; set; }
        [DataMember]
        public bool IsLeaver { get; set; }
        [DataMember]
        public string CrewContractId { get; set; }
        [DataMember]
        public bool IsEmploymentRecord { get; set; }
    }
}
