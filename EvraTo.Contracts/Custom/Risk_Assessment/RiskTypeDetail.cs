/*
 * Risk type definition made of a definition, description, short codes and colour codes for status
 * display.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskTypeDetail
    {
        [DataMember]
        public string RAT_Definition { get; set; }
        [DataMember]
        public string RAT_ID { get; set; }
        [DataMember]
        public string RAT_Description { get; set; }
        /// <summary>
        /// RAT_Type and RAT_Risk are ints here, while GenericHazardsDetail and HazardsDetail carry
        /// RAT_Risk as a string, so copying between them needs a conversion.
        /// </summary>
        [DataMember]
        public int RAT_Type { get; set; }
        [DataMember]
        public string RAT_ShortCode { get; set; }
        [DataMember]
        public int RAT_Risk { get; set; }
        /// <summary>
        /// The colour codes are plain strings, and they are not parsed or checked here.
        /// </summary>
        [DataMember]
        public string RAT_StatusForegroundColorCode { get; set; }
        [DataMember]
        public string RAT_StatusBackgroundColorCode { get; set; }
        [DataMember]
        public string RAT_StatusShortCode { get; set; }
        [DataMember]
        public string RAShortCode { get; set; }
    }
}
