/*
 * Answers to a questionnaire: planning, job and training comments, a job factor, and a supervision
 * level. It also records who authorised the planning, both as one text and as split crew, name and
 * user fields. The list of HazOccQuestions entries carries the individual items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccQuestionnaireResponse
    {
        [DataMember]
        public string PlanningComments { get; set; }
        [DataMember]
        public string PlanningAuthorisedBy { get; set; }
        [DataMember]
        public string JobComments { get; set; }
        [DataMember]
        public string JobFactor { get; set; }
        [DataMember]
        public string TrainingComments { get; set; }
        /// <summary>
        /// byte?, so the level is either null or a whole number from 0 to 255.
        /// </summary>
        [DataMember]
        public byte? SupervisionLevel { get; set; }
        [DataMember]
        public string PlanningAuthorisedByCrwIdTp { get; set; }
        [DataMember]
        public string PlanningAuthorisedByFirstName { get; set; }
        [DataMember]
        public string PlanningAuthorisedByLastName { get; set; }
        [DataMember]
        public string PlanningAuthorisedByUserId { get; set; }
        [DataMember]
        public string PlanningAuthorisedByUserName { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null unless it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<HazOccQuestions> Questions { get; set; }
    }
}
