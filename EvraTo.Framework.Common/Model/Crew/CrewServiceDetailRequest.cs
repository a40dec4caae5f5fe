/*
 * Gathers search filters for querying crew service records. Single-value fields such as vessel,
 * department, names, rank and birth date sit beside list filters for status, service, vessel, crew
 * and other identifiers, and flags control whether planned, inactive or TBA records are
 * considered.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewServiceDetailRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        /// <summary>
        /// A plain int that defaults to 0, read alongside IsConsideredPlannedCrew.
        /// </summary>
        [DataMember]
        public int ConsiderDaysForPlannedCrew { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public bool ExcludeTBARecords { get; set; }
        [DataMember]
        public bool IncludeInactiveCrews { get; set; }
        [DataMember]
        public bool IsConsideredPlannedCrew { get; set; }
        /// <summary>
        /// SasIds are ints while StsIds are strings, matching the types of SasId and StsId in the
        /// response models.
        /// </summary>
        [DataMember]
        public List<int> SasIds { get; set; }
        [DataMember]
        public List<string> StsIds { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public bool IsCrewStructureApplicable { get; set; }
        /// <summary>
        /// IsSeafarer can be left null, a third state besides true and false, unlike the other
        /// flags in this request.
        /// </summary>
        [DataMember]
        public bool? IsSeafarer { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public List<string> ServiceIDs { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public List<string> SvlIds { get; set; }
    }
}
