/*
 * One senior officer on board, with rank and rank description, name parts, crew ids, email, and
 * joining and relief-due dates. FullName sits beside ForeName, MiddleName and SurName, and each is
 * serialized as its own member.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class OnboardSeniorOfficer
    {
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string FullName { get; set; }
        /// <summary>
        /// Nullable, so an unknown relief date travels as nil.
        /// </summary>
        [DataMember]
        public DateTime? ReliefDueDate { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string PCNNumber { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string SurName { get; set; }
    }
}
