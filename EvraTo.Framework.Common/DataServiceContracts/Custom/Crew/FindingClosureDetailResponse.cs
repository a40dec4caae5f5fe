/*
 * Returns closure text and a nullable ClosureDate, so a finding with no closure can come back with
 * the date left null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class FindingClosureDetailResponse
    {
        [DataMember]
        public string ClosureComments { get; set; }
        [DataMember]
        public DateTime? ClosureDate { get; set; }
    }
}
