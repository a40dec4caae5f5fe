/*
 * Data contract for one overdue-contract row, keyed by PpcId and CrwId, with the crew names, rank,
 * vessel name and contract dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class OverdueContractResponse
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwMiddleName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        /// <summary>
        /// It carries three nullable dates: SetStartDate, SetEndDate and CcdEndDate. Nothing here
        /// compares them to decide what is overdue.
        /// </summary>
        [DataMember]
        public DateTime? CcdEndDate { get; set; }
        /// <summary>
        /// CcdActive is non-nullable and deserializes as false when omitted.
        /// </summary>
        [DataMember]
        public bool CcdActive { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
