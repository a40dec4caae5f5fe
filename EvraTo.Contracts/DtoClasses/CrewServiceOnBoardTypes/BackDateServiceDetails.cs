/*
 * Holds one service's ids with its start and end dates and serves as an element of
 * BackDateDetailsRequest. TempId and both dates are nullable, so each may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes
{
    [DataContract]
    public class BackDateServiceDetails
    {
        [DataMember]
        public Guid? TempId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
    }
}
