/*
 * Paged request for billing input details.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputDetailsReq
    {
        /// <summary>
        /// The wire name is this exact lower-case-first spelling, so clients must send
        /// hOBBillingInputDetailsSearchReq for the value to bind.
        /// </summary>
        [DataMember]
        public HOBBillingInputDetailsSearchReq hOBBillingInputDetailsSearchReq { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
