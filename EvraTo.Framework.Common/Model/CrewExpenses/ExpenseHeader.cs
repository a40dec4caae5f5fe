/*
 * Holds a crew expense header: currency and TotalValue, submission and update stamps, status,
 * payment, assignment, rank and vessel fields, and a DetailItems count. It is flat and carries no
 * list of ExpenseDetail lines.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseHeader
    {
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// TotalValue is a nullable decimal set on its own, and nothing here sums line values into
        /// it.
        /// </summary>
        [DataMember]
        public decimal? TotalValue { get; set; }
        [DataMember]
        public string UpdatedByUserId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public DateTime? SubmittedDate { get; set; }
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public string Fullname { get; set; }
        [DataMember]
        public string ServicerecordId { get; set; }
        [DataMember]
        public string AssignmentDescription { get; set; }
        [DataMember]
        public int? CategoryId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        /// <summary>
        /// DetailItems is a plain int, so a missing member reads as 0 and can't be told apart from
        /// an explicit zero.
        /// </summary>
        [DataMember]
        public int DetailItems { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// PaymentType is a nullable int and PaymentMethodId is a string. They are separate
        /// members, and nothing converts between them.
        /// </summary>
        [DataMember]
        public int? PaymentType { get; set; }
        [DataMember]
        public string PaymentMethodId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string MobCellDescription { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string PayRunId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrwPcn { get; set; }
        /// <summary>
        /// UpdatedOn and SubmittedDate are nullable DateTime, so an absent value stays null rather
        /// than becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string ActivityShortCode { get; set; }
        [DataMember]
        public string AccountingId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
