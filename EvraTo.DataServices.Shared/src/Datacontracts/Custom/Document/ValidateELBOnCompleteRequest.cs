/*
 * Serializable validation request identifying a log date, a parameter, a vessel and a vessel tab.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Datacontracts.Custom.Document
{
    [DataContract]
    public class ValidateELBOnCompleteRequest
    {
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string ParameterId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselTabId { get; set; }
    }
}
