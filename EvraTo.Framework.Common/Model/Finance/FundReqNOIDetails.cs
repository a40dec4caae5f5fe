/*
 * Carries one NOI entry of a fund request: a nullable amount, a description and reason, the FrdId,
 * FrmId and VeiId keys, and two flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqNOIDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        /// <summary>
        /// Both flags are plain bools and read false when they are absent from a payload.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsNOIDashboard { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string VeiId { get; set; }
    }
}
