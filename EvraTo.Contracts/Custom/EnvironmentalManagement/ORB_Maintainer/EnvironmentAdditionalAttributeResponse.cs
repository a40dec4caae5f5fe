/*
 * Pairs a logbook type with an event and reports how many events are mapped to it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer
{
    [DataContract]
    public class EnvironmentAdditionalAttributeResponse
    {
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string LogbookTypeName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset count reads 0.
        /// </summary>
        [DataMember]
        public int MappedEventCount { get; set; }
    }
}
