/*
 * Holds one crew member's personal details, rank, offices and service dates as a serializable data
 * contract, using only flat strings and dates with no nested types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    /// <summary>
    /// No [DataMember] here sets Name or Order, so each property name is also its serialized name,
    /// and renaming a property changes what callers must send.
    /// </summary>
    [DataContract]
    public class VesselCrewDetail
    {
        /// <summary>
        /// SignOffDate is the only nullable date here, so it alone can be sent as null; DateOfBirth
        /// and JoiningDate hold DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime DateOfBirth { get; set; }
        [DataMember]
        public DateTime JoiningDate { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Origin { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string CrewManagementOffice { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string CityOfBirth { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string RankAppliedFor { get; set; }
        [DataMember]
        public string NearestAirport { get; set; }
        [DataMember]
        public string PCN { get; set; }
    }
}
