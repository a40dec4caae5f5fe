/*
 * Data contract with the main and Cc recipient lists for a flight itinerary email. A list that is
 * left out deserializes as null, not as an empty list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class FlightItineraryEmailParameters
    {
        [DataMember]
        public System.Collections.Generic.List<string> CcRecipients { get; set; }
        [DataMember]
        public System.Collections.Generic.List<string> Recipients { get; set; }
    }
}
