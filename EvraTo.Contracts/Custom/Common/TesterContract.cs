/*
 * Small four-field contract: two strings, a nullable update date and an int identifier that
 * defaults to 0 when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class TesterContract
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public string DescriptionNumber2 { get; set; }
        [DataMember]
        public int Identifier { get; set; }
    }
}
