/*
 * Data contract describing one course record: name and reference, issue and import dates, a
 * document description and a score.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewLMSCourseDetails
    {
        [DataMember]
        public string CourseName { get; set; }
        [DataMember]
        public string CourseReference { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public DateTime? ImportedOn { get; set; }
        /// <summary>
        /// The score is text, so numeric comparisons need parsing first.
        /// </summary>
        [DataMember]
        public string CourseScore { get; set; }
    }
}
