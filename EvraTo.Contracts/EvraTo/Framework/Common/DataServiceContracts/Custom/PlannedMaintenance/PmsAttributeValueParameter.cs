/*
 * Carries one attribute value for a source on a vessel: the attribute's name and id, the source id
 * and source type id, and the value id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PmsAttributeValueParameter
    {
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        /// <summary>
        /// BitValue is a plain bool, so an unset value arrives as false.
        /// </summary>
        [DataMember]
        public bool BitValue { get; set; }
        [DataMember]
        public string PavId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
