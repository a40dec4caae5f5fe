/*
 * Holds one insurance claim record for transport, covering ports, dates, cost, description,
 * vessel, company and type keys. All dates, Costs and the flags are nullable, so a partial record
 * round-trips without invented values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InsuranceClaim
    {
        [DataMember]
        public DateTime? OpenDate { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PortFrom { get; set; }
        [DataMember]
        public string PortTo { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string AccNumber { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// Costs is decimal?, so it keeps exact base-10 amounts such as 1250.10. Null means no cost
        /// was recorded, which is not the same as zero.
        /// </summary>
        [DataMember]
        public decimal? Costs { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string NumberAux { get; set; }
        [DataMember]
        public string Where { get; set; }
        [DataMember]
        public bool? AtSea { get; set; }
        [DataMember]
        public bool? HasDocument { get; set; }
        /// <summary>
        /// IsDeleted has three states: true, false or null. In C#, null == false evaluates to
        /// false, so a filter on IsDeleted == false skips rows where it is null.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
    }
}
