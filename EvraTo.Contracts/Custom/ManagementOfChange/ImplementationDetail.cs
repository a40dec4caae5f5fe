/*
 * Groups the completion state of an implementation as a serializable data contract: five
 * completion flags, a completion date, and the name and position of whoever is recorded against
 * it. Every property is a DataMember, so all of them are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class ImplementationDetail
    {
        /// <summary>
        /// Non-nullable, so a sender that never sets it transmits DateTime.MinValue rather than
        /// leaving the value out.
        /// </summary>
        [DataMember]
        public DateTime CompletionDate { get; set; }
        [DataMember]
        public bool IsMitigationMeasuresCompleted { get; set; }
        [DataMember]
        public bool IsNotificationOfChangeCompleted { get; set; }
        [DataMember]
        public bool IsDetailsOfChangeCommunicated { get; set; }
        [DataMember]
        public bool IsChangeProcessComplete { get; set; }
        [DataMember]
        public bool IsChangesFullyImplemented { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Position { get; set; }
    }
}
