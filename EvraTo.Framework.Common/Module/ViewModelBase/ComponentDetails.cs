/*
 * Serializable detail of one component: its name, type and position, its parent component with the
 * PtrId, ParentPtrId and ParentPprId links, the counter total and running hours with their reading
 * dates, and landing and receipt data with LfiId and a reference number. The dates and the counter
 * total are nullable, so unknown values stay null, while IsReceived and CumulativeRunningHours
 * fall back to false and 0 when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [DataContract]
    public class ComponentDetails
    {
        [DataMember]
        public int? ComponentCounterTotalReading { get; set; }
        [DataMember]
        public DateTime? LastReadingDate { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public string ParentPprId { get; set; }
        [DataMember]
        public bool IsReceived { get; set; }
        [DataMember]
        public int CumulativeRunningHours { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string LandingFormReferenceNo { get; set; }
    }
}
