/*
 * Serializable record of one witness to an incident, with identity documents, personal and rank
 * details, the statement text and investigator comments. Every flag and the date are nullable, and
 * the many string members are independent: the class computes nothing and checks nothing between
 * them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentWitness
    {
        /// <summary>
        /// Three-state deleted flag; null when the sender omits it.
        /// </summary>
        [DataMember]
        public bool? IcwDeleted { get; set; }
        [DataMember]
        public string AccidentLocation { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BookNo { get; set; }
        [DataMember]
        public string CrewNo { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        /// <summary>
        /// Nullable, so an unsent date stays null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }
        /// <summary>
        /// Forename and Surname sit beside a single Name string; the class never builds one from
        /// the others, so they can disagree.
        /// </summary>
        [DataMember]
        public string Forename { get; set; }
        [DataMember]
        public string IcwCrwIdTp { get; set; }
        [DataMember]
        public string IcwId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// Nullable flag kept apart from the Statement text; a statement can be present while this
        /// is null or false.
        /// </summary>
        [DataMember]
        public bool? InjPersonStatement { get; set; }
        [DataMember]
        public string InvComments { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        [DataMember]
        public string OccurrenceDetails { get; set; }
        [DataMember]
        public string PassportNo { get; set; }
        /// <summary>
        /// Rank, RankDescription and RankName are three independent strings with no link or
        /// validation between them here.
        /// </summary>
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankName { get; set; }
        /// <summary>
        /// Free text with no length limit set by the contract.
        /// </summary>
        [DataMember]
        public string Statement { get; set; }
        [DataMember]
        public string Surname { get; set; }
    }
}
