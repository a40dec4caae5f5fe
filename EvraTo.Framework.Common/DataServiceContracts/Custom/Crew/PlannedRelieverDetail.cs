/*
 * Holds a start and end date pair. Both are nullable, so either end of the period may be missing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class PlannedRelieverDetail
    {
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public DateTime? SetStartDate { get; set; }
    }
}
