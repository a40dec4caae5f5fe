/*
 * Request contract sending one PtrId and a list of values for last reset meter readings. The list
 * is PprId, despite its singular name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentLastResetMeterReadingRequest
    {
        [DataMember]
        public List<string> PprId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
