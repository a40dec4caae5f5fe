/*
 * Serializable detail row for one crew member's contract, combining vessel, names, rank, service
 * end and extension data with lock and authorization flags. The nullable members report a missing
 * value as nil, not as 0, false or DateTime.MinValue. The two non-nullable flags have no such
 * third state.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOOverdueContractDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Read together with ServiceExtensionUnit, because the number carries no unit of its own.
        /// </summary>
        [DataMember]
        public int? ServiceExtension { get; set; }
        [DataMember]
        public string ServiceExtensionUnit { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        /// <summary>
        /// A null here differs from 0 on the wire, since null is written as nil.
        /// </summary>
        [DataMember]
        public int? OverdueDays { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string ReasonDescription { get; set; }
        /// <summary>
        /// Null is a third state, separate from false.
        /// </summary>
        [DataMember]
        public bool? IsAgreed { get; set; }
        [DataMember]
        public DateTime? ValidTillDate { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public bool IsExtensionAuthorization { get; set; }
    }
}
