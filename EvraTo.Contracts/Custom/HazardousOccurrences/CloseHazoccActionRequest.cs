/*
 * Closes one or more actions, listed by IaeIds, in a single request that shares one closure date,
 * one action taken and one set of closer details. The closer is described by crew id, crew id
 * type, rank, first and last name, user id, role id, third-party position and a full name. These
 * are all separate strings that this class does not reconcile with one another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CloseHazoccActionRequest
    {
        [DataMember]
        public List<string> IaeIds { get; set; }
        [DataMember]
        public string VlkIdClosedBy { get; set; }
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public string ActionTaken { get; set; }
        [DataMember]
        public string ActionClosedByCrwId { get; set; }
        [DataMember]
        public string ActionClosedByCrwIdTp { get; set; }
        [DataMember]
        public string ActionClosedByCrewRankId { get; set; }
        [DataMember]
        public string ActionClosedByFirstName { get; set; }
        [DataMember]
        public string ActionClosedByLastName { get; set; }
        [DataMember]
        public string ActionClosedByUserId { get; set; }
        [DataMember]
        public string ActionClosedByRoleId { get; set; }
        [DataMember]
        public string ActionClosedByThirdPartyPosition { get; set; }
        [DataMember]
        public string ActionClosedByName { get; set; }
        [DataMember]
        public string ActionTakenDescription { get; set; }
    }
}
