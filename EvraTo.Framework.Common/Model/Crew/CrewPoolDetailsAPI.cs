/*
 * Describes one crew pool for an API response: its identifier and description, whether it is the
 * default cell, and a nullable last-update time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPoolDetailsAPI
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public bool IsDefaultCell { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
