/*
 * Request data contract searching pending bank files by CliId and FundStatusId, the same shape as
 * the allotment search request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class SearchPendingBankFileForNonAPSRequest
    {
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string FundStatusId { get; set; }
    }
}
