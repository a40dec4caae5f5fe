/*
 * Bundles string identifiers and two XML payload strings into one request contract. Every member
 * is a string, so an id that the sender leaves unset arrives as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class MasterAssumptionRequest
    {
        [DataMember]
        public string CbaId { get; set; }
        /// <summary>
        /// CtsXMLList and XmlResponse carry XML as plain strings. The contract neither parses nor
        /// validates them, so malformed markup passes through unchanged.
        /// </summary>
        [DataMember]
        public string CtsXMLList { get; set; }
        [DataMember]
        public string FixHeaderId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesSubTypeId { get; set; }
        [DataMember]
        public string VesselFlagId { get; set; }
        [DataMember]
        public string VmgId { get; set; }
        [DataMember]
        public string WageScaleHeaderId { get; set; }
        [DataMember]
        public string WageScaleTypeHeaderId { get; set; }
        [DataMember]
        public string XmlResponse { get; set; }
    }
}
