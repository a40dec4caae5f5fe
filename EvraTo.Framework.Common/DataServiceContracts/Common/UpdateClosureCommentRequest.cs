/*
 * Data contract carrying fleet manager and HSEQ manager closure comments and ids for the record
 * named by ImrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Common
{
    [DataContract]
    public class UpdateClosureCommentRequest
    {
        [DataMember]
        public string FleetManagerClosureComments { get; set; }
        [DataMember]
        public string FleetManagerId { get; set; }
        /// <summary>
        /// HSEQManagerId and HseqManagerClosureComments differ in casing, and the serialized member
        /// names follow the property names exactly as written.
        /// </summary>
        [DataMember]
        public string HSEQManagerId { get; set; }
        [DataMember]
        public string HseqManagerClosureComments { get; set; }
        [DataMember]
        public string ImrId { get; set; }
    }
}
