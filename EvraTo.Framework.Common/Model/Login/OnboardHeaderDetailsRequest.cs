/*
 * Requests onboard header details for one vessel and an optional transaction month, which is null
 * when none is set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class OnboardHeaderDetailsRequest
    {
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
