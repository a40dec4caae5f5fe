/*
 * One pay scale entry inside CrewPayrollDetail.CrewTransactionsDetail: pay scale id and name, a
 * column position, a nullable value and a comment.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewTransactionDetail
    {
        [DataMember]
        public string PayScaleId { get; set; }
        /// <summary>
        /// Plain int, so 0 when omitted.
        /// </summary>
        [DataMember]
        public int ColumnPosition { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        [DataMember]
        public decimal? PayScaleValue { get; set; }
        [DataMember]
        public string PayCommentValue { get; set; }
    }
}
