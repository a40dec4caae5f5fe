/*
 * Summarises a service assigned through a user task: crew, planning and service status, tech and
 * mobilisation office names, the vessel, the joining date, and the contract length with its unit.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserTaskAssignedServiceDetails
    {
        [DataMember]
        public string CrewStatusId { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string TechOfficeName { get; set; }
        [DataMember]
        public string MobilisationOfficeName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable, so a missing joining date becomes DateTime.MinValue. ContractLength is
        /// read together with ContractLengthUnit.
        /// </summary>
        [DataMember]
        public DateTime JoiningDate { get; set; }
        [DataMember]
        public int ContractLength { get; set; }
    }
}
