/*
 * Request naming a crew, pay and vessel id plus a FromDate to ToDate range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewTransactionRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted FromDate or ToDate becomes DateTime.MinValue; their order is
        /// not checked here.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
