/*
 * Gives a job's name, due date and required quantity. JobDueDate is a non-nullable DateTime, so an
 * unset value is DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryRequiredInJobDetail
    {
        [DataMember]
        public DateTime JobDueDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public int QuantityRequired { get; set; }
    }
}
