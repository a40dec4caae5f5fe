/*
 * Requests a summary keyed by CplId, with a mobilisation-cell flag and a CmpCellId sent beside it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetDespensationsSummaryByPoolIdRequest
    {
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public bool IsMobilisationCell { get; set; }
        [DataMember]
        public string CmpCellId { get; set; }
    }
}
