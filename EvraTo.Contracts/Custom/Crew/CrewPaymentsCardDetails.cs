/*
 * Describes one crew payment card registration as a data contract. It holds the bank, the owner,
 * the registration status with its display description and color code, and an amount to pay with
 * who approved it and when.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPaymentsCardDetails
    {
        [DataMember]
        public string CrewPaymentCardDetailsId { get; set; }
        [DataMember]
        public bool? IsExpense { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string IdentifierReference { get; set; }
        [DataMember]
        public string IdentifierTypeDescription { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        [DataMember]
        public string RegistrationStatusDescription { get; set; }
        [DataMember]
        public string RegistrationStatusColorCode { get; set; }
        [DataMember]
        public DateTime? RegistrationDate { get; set; }
        /// <summary>
        /// Nullable enum, so null means no identifier type was given, which is distinct from the
        /// enum's zero-valued member.
        /// </summary>
        [DataMember]
        public CrewPaymentCardReferenceType? IdentifierTypeUsed { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string OwnerId { get; set; }
        /// <summary>
        /// The amount and its currency are separate members, and nothing ties AmountCurrencyId to
        /// AmountToPay, so an amount can arrive with no currency.
        /// </summary>
        [DataMember]
        public decimal? AmountToPay { get; set; }
        [DataMember]
        public string AmountCurrencyId { get; set; }
        /// <summary>
        /// The approver travels both as a display name and as the value in AmountApprovedBy, and
        /// nothing keeps the two in step.
        /// </summary>
        [DataMember]
        public string AmountApprovedByName { get; set; }
        [DataMember]
        public string AmountApprovedBy { get; set; }
        [DataMember]
        public DateTime? AmountApprovedOn { get; set; }
        /// <summary>
        /// Non-nullable int defaulting to 0, while the matching description and color code above
        /// are separate strings.
        /// </summary>
        [DataMember]
        public int RegistrationStatusId { get; set; }
        /// <summary>
        /// IsDeleted and IsActive are independent plain bools, so a record can carry both as true.
        /// Each defaults to false when absent.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
