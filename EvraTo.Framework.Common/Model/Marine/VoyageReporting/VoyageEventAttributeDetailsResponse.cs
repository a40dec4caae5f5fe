/*
 * One event attribute value, keyed by position, vessel, SpaId and PsfId, with Plk ids for the type
 * and the attribute and a Ppe id for the value row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageEventAttributeDetailsResponse
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string PlkIdRobType { get; set; }
        [DataMember]
        public string PlkIdAttribute { get; set; }
        [DataMember]
        public string PpeId { get; set; }
        /// <summary>
        /// PpeValue is a nullable decimal, so an attribute with no recorded value carries null, not
        /// 0.
        /// </summary>
        [DataMember]
        public decimal? PpeValue { get; set; }
    }
}
