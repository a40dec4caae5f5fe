/*
 * TotalLeaveUsed is nullable, so a reply can carry no total at all rather than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewPersonalLeaveDetailsCount
    {
        [DataMember]
        public decimal? TotalLeaveUsed { get; set; }
    }
}
