/*
 * Describes an edit to a work order as pairs of old and new values for the interval, job name and
 * job type, together with string change-status fields. The change-status fields are strings rather
 * than bools, so the contract does not limit their values. Every member is serialized under its
 * property name, so renaming one changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class EditWorkOrderRequest
    {
        /// <summary>
        /// NewInterval and OldInterval are lists of a framework model type, so that type must also
        /// be serializable by the data contract serializer. No default is assigned, so either list
        /// stays null when it is not sent.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue> NewInterval { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue> OldInterval { get; set; }
        [DataMember]
        public string IntervalChangedStatus { get; set; }
        [DataMember]
        public string JobNameChangedStatus { get; set; }
        [DataMember]
        public string JobTypeChangedStatus { get; set; }
        [DataMember]
        public string NewJobName { get; set; }
        [DataMember]
        public string NewJobType { get; set; }
        [DataMember]
        public string NewIntervalType { get; set; }
        [DataMember]
        public string NewIntervalTypeId { get; set; }
        [DataMember]
        public string NewJobTypeId { get; set; }
        [DataMember]
        public string OldIntervalType { get; set; }
        [DataMember]
        public string OldIntervalTypeId { get; set; }
        [DataMember]
        public string OldJobName { get; set; }
        [DataMember]
        public string OldJobType { get; set; }
        [DataMember]
        public string OldJobTypeId { get; set; }
        /// <summary>
        /// OtherWorkOrderToUpdate is a list of plain strings, and nothing here checks it for
        /// duplicates or empty entries.
        /// </summary>
        [DataMember]
        public List<string> OtherWorkOrderToUpdate { get; set; }
        [DataMember]
        public string JobDescriptionChangedStatus { get; set; }
    }
}
