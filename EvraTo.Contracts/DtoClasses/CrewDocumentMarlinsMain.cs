/*
 * Holds one test record for a crew member in two parts, each with its own taken flag. The online
 * part has a computer test date, time taken and scores. The spoken part has a date, interviewer,
 * location, answer-type ids and a result id. Every score and the grade are nullable ints, so a
 * part not taken can leave them null instead of 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewDocumentMarlinsMain
    {
        [DataMember]
        public string MarlinsId { get; set; }
        [DataMember]
        public string AccuracyAnswerTypeId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public DateTime? ComputerTestDate { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FluencyAnswerTypeId { get; set; }
        [DataMember]
        public int? Grade { get; set; }
        [DataMember]
        public int? GrammarScore { get; set; }
        [DataMember]
        public string InterviewerFirstName { get; set; }
        [DataMember]
        public string InterviewerId { get; set; }
        [DataMember]
        public string InterviewerLastName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// These two plain bools are not tied to whether the matching scores or dates are filled.
        /// </summary>
        [DataMember]
        public bool IsOnlineTestTaken { get; set; }
        [DataMember]
        public bool IsSpokenTestTaken { get; set; }
        [DataMember]
        public string ListeningAnswerTypeId { get; set; }
        [DataMember]
        public int? ListeningScore { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MarlinsTestMaterialId { get; set; }
        /// <summary>
        /// Sent as its own value. Nothing here derives it from the section scores.
        /// </summary>
        [DataMember]
        public int? OverallScore { get; set; }
        [DataMember]
        public int? PronunciationScore { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public int? ReadingScore { get; set; }
        [DataMember]
        public string SpokenResultId { get; set; }
        [DataMember]
        public DateTime? SpokenTestDate { get; set; }
        /// <summary>
        /// Free text rather than a TimeSpan, so its format is whatever the sender writes.
        /// </summary>
        [DataMember]
        public string TestTimeTaken { get; set; }
        [DataMember]
        public int? TimeAndNumbersScore { get; set; }
        [DataMember]
        public int? VocabularyScore { get; set; }
    }
}
