using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationWasteDetails
    {
        [DataMember]
        public string MarPol { get; set; }
        [DataMember]
        public string WasteTypeId { get; set; }
        [DataMember]
        public Nullable<decimal> ArrivalDischargeVol { get; set; }
        [DataMember]
        public bool DischargeToPort { get; set; }
        [DataMember]
        public Nullable<decimal> DischargedRetained { get; set; }
        [DataMember]
        public string WasteType { get; set; }
        [DataMember]
        public string EndId { get; set; }
        [DataMember]
        public Nullable<decimal> MaximumCapacity { get; set; }
        [DataMember]
        public Nullable<decimal> PlannedQty { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
