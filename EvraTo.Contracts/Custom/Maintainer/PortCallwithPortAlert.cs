/*
 * Combines one port call activity with one port alert and that alert's acknowledgement state. The
 * mapped ranks and questions travel as lists of types from the framework alert-maintainer model,
 * and the alert's priority is given both as an id and as text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.AlertMaintainer;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortCallwithPortAlert
    {
        [DataMember]
        public string ActivityId { get; set; }
        /// <summary>
        /// Lists left unset stay null rather than empty, so code that iterates MappedRank or
        /// MappedQuestionList has to check for null first.
        /// </summary>
        [DataMember]
        public List<AlertAcknowledgementRankResponse> MappedRank { get; set; }
        [DataMember]
        public string AcitvityName { get; set; }
        [DataMember]
        public DateTime ActivityDate { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string AlertId { get; set; }
        [DataMember]
        public string AlertTitle { get; set; }
        [DataMember]
        public string AlertDescription { get; set; }
        /// <summary>
        /// IsAlertAcknowledged is a plain bool while AcknowledgedDate is nullable, so an
        /// unacknowledged alert can carry a null date; the class does not tie the two values
        /// together.
        /// </summary>
        [DataMember]
        public bool IsAlertAcknowledged { get; set; }
        [DataMember]
        public string AcknowledgedBy { get; set; }
        [DataMember]
        public string AcknowledgedByRole { get; set; }
        [DataMember]
        public DateTime? AcknowledgedDate { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public List<QuestionDetailsResponse> MappedQuestionList { get; set; }
    }
}
