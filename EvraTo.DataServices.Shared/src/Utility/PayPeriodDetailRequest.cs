/*
 * Request carrying service ids; ServiceIds has no initializer, so it starts null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Utility
{
    [DataContract]
    public class PayPeriodDetailRequest
    {
        [DataMember]
        public List<string> ServiceIds { get; set; }
    }
}
