/*
 * Carries the auxiliary field values of one general ledger transaction, keyed by coyId and gltId.
 * Every field is a string, including gltRank and gltSeasonal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityGLTransactionAuxRequest
    {
        /// <summary>
        /// The lower camel case names are serialized exactly as written, so any rename changes the
        /// member names that callers must send.
        /// </summary>
        [DataMember]
        public string auoShortCode { get; set; }
        /// <summary>
        /// gltAuxGen1 to gltAuxGen3 are three parallel string slots; no ordering or dependency
        /// between them is enforced here.
        /// </summary>
        [DataMember]
        public string gltAuxGen1 { get; set; }
        [DataMember]
        public string gltAuxGen2 { get; set; }
        [DataMember]
        public string gltAuxGen3 { get; set; }
        [DataMember]
        public string gltAuxVessel { get; set; }
        [DataMember]
        public string gltHfmc1 { get; set; }
        [DataMember]
        public string gltHfmc3 { get; set; }
        [DataMember]
        public string gltNationality { get; set; }
        [DataMember]
        public string gltRank { get; set; }
        [DataMember]
        public string gltSeasonal { get; set; }
        [DataMember]
        public string gltVessel { get; set; }
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string gltId { get; set; }
    }
}
