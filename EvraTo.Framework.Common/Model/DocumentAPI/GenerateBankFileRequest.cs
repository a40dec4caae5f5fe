/*
 * Request carrying account, centre, company and vessel identifiers, a client currency, PlpIds and
 * an optional amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class GenerateBankFileRequest
    {
        [DataMember]
        public string AbtId { get; set; }
        /// <summary>
        /// A nullable decimal, so an absent amount is null, not zero.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string CenterId { get; set; }
        [DataMember]
        public string CenterName { get; set; }
        [DataMember]
        public string ClientCurrency { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// PlpIds is a single string, not a list.
        /// </summary>
        [DataMember]
        public string PlpIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
