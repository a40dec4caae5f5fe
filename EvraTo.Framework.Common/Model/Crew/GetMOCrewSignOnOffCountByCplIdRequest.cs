/*
 * Requests sign-on and sign-off counts for a crew pool between a start date and an end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetMOCrewSignOnOffCountByCplIdRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        /// <summary>
        /// Neither date is nullable, so a missing date becomes DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
    }
}
