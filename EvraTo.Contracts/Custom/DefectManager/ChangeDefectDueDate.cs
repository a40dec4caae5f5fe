/*
 * A serializable data contract holding a required previous due date, an optional new one, an
 * approver comment and three string identifiers; it has no logic of its own.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class ChangeDefectDueDate
    {
        [DataMember]
        public DateTime PreviousDueDate { get; set; }
        [DataMember]
        public string ApproverComment { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// Unlike PreviousDueDate, this date is nullable, so a message can leave it out.
        /// </summary>
        [DataMember]
        public DateTime? NewDueDate { get; set; }
        [DataMember]
        public string PwrId { get; set; }
        [DataMember]
        public string DorId { get; set; }
    }
}
