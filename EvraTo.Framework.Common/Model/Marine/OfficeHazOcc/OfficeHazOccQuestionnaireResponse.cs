/*
 * Answers to the planning, job and training parts of a report questionnaire, with the user who
 * authorised planning and the list of individual question entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccQuestionnaireResponse
    {
        [DataMember]
        public string PlanningComments { get; set; }
        [DataMember]
        public string PlanningAuthorisedByFirstName { get; set; }
        [DataMember]
        public string PlanningAuthorisedByLastName { get; set; }
        [DataMember]
        public string PlanningAuthorisedByUserId { get; set; }
        [DataMember]
        public string PlanningAuthorisedByUserName { get; set; }
        [DataMember]
        public string JobComments { get; set; }
        [DataMember]
        public string JobFactor { get; set; }
        [DataMember]
        public string TrainingComments { get; set; }
        /// <summary>
        /// A nullable byte, so a present value lies between 0 and 255. Casting a wider int into it
        /// can wrap: in an unchecked context, (byte)300 gives 44.
        /// </summary>
        [DataMember]
        public byte? SupervisionLevel { get; set; }
        [DataMember]
        public List<OfficeHazOccQuestions> Questions { get; set; }
    }
}
