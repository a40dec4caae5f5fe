/*
 * Describes a payroll contract by its ids, type code and description, validity dates, IsActive and
 * IsCBAvailable flags, and the PayrollContractLine items serialized with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.PayrollContractMainTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PayrollContractMain
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string TypeCode { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        /// <summary>
        /// The list may be null or empty. The serializer writes null as nil and keeps the lines in
        /// list order.
        /// </summary>
        [DataMember]
        public List<PayrollContractLine> PayrollContractLines { get; set; }
        [DataMember]
        public bool IsCBAvailable { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// StartDate is non-nullable and reads as DateTime.MinValue when absent, while EndDate is
        /// nullable.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselWageGroupId { get; set; }
        [DataMember]
        public string WageAgreementTypeId { get; set; }
    }
}
