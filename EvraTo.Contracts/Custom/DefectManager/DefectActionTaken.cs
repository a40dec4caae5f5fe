/*
 * Records one action entry: an optional date, the action text, and the reporter's name and id,
 * keyed by DatId and DwoId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectActionTaken
    {
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string ReportedById { get; set; }
        /// <summary>
        /// Both flags are non-nullable and deserialize as false when absent.
        /// </summary>
        [DataMember]
        public bool Cleared { get; set; }
        [DataMember]
        public bool IsSystemInput { get; set; }
    }
}
