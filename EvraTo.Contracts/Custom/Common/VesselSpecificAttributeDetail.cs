/*
 * An attribute value in string, nullable int and bool forms, with an identifier and a list of
 * attribute ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class VesselSpecificAttributeDetail
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string AttributeValue { get; set; }
        [DataMember]
        public int? AttributeIntValue { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool AttributeBoolValue { get; set; }
        [DataMember]
        public List<string> AttributeIDs { get; set; }
    }
}
