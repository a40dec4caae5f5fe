/*
 * Request holding a pay-scale header id, a pay item id, a seniority type and the banding rows that
 * go with them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SeniorityBandingRequest
    {
        [DataMember]
        public string PayscaleHeaderId { get; set; }
        [DataMember]
        public string PayItemId { get; set; }
        /// <summary>
        /// This is enum-typed here, while each SeniorityBandingDetails row holds the seniority type
        /// as an int?.
        /// </summary>
        [DataMember]
        public SeniorityType SeniorityType { get; set; }
        [DataMember]
        public List<SeniorityBandingDetails> SeniorityBandingDetails { get; set; }
    }
}
