/*
 * Request carrying only a TriIds list, which is null rather than empty when the member is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewFlightBookingRequest
    {
        [DataMember]
        public List<string> TriIds { get; set; }
    }
}
