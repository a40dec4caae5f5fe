/*
 * Carries one vessel's crew profile settings as a WCF data contract: string identifiers paired
 * with display names, two nullable integers, bank and account codes, and several
 * VesselSpecificAttribute values, most of them lists. Only members marked DataMember are
 * serialized, and since none sets Name or Order, each wire name is the property name and members
 * are written in alphabetical order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselCrewProfileResponse
    {
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VcpId { get; set; }
        [DataMember]
        public string VlkIdInvoiceType { get; set; }
        [DataMember]
        public string InvoiceTypeName { get; set; }
        [DataMember]
        public string CmpIdInvoiceCompany { get; set; }
        [DataMember]
        public string InvoiceCompany { get; set; }
        /// <summary>
        /// Both integers are nullable, so an unset value stays null rather than arriving as 0.
        /// </summary>
        [DataMember]
        public int? CrewHOB { get; set; }
        [DataMember]
        public int? HOBDayOfMonth { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string Segment { get; set; }
        [DataMember]
        public string DistributionAccount { get; set; }
        [DataMember]
        public string CompanyIdUSD { get; set; }
        [DataMember]
        public string CompanyIdEUR { get; set; }
        [DataMember]
        public VesselSpecificAttribute PaymentLimit { get; set; }
        /// <summary>
        /// The list members have no initializer, so a new instance or a payload without them leaves
        /// them null; check before iterating.
        /// </summary>
        [DataMember]
        public List<VesselSpecificAttribute> CashAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> WelfareAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> SlopchestAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> PaymentCardAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> CommunicationsAccountCurrency { get; set; }
        [DataMember]
        public List<VesselSpecificAttribute> TransactionTypes { get; set; }
        [DataMember]
        public VesselSpecificAttribute EditTravelDays { get; set; }
    }
}
