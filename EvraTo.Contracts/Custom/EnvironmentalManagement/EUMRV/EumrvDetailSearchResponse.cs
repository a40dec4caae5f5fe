/*
 * One result row of an EUMRV detail search: the period covered, its originator, the vessel and
 * header id, and the status as id, short code and description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvDetailSearchResponse
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string EvhId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset reference number arrives as 0.
        /// </summary>
        [DataMember]
        public int ReferenceNumber { get; set; }
    }
}
