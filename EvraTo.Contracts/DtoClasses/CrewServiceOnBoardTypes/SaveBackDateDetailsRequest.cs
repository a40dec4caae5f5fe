/*
 * Carries SetId and StsId with a nullable start date and end date, a flat single-record shape next
 * to BackDateServiceDetails.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes
{
    [DataContract]
    public class SaveBackDateDetailsRequest
    {
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
    }
}
