/*
 * One component reported for its counter, with the counter type, a total and the last update time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class NonUpdatedCounterComponentResponse
    {
        /// <summary>
        /// Nullable, so a component with no update time can still be listed.
        /// </summary>
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string CounterType { get; set; }
        [DataMember]
        public int Total { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
