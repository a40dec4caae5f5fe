/*
 * One management row tying a vessel to an accounting company, with start and end dates, five
 * decimal Auth amounts, several ids, and nested office-type and vessel contracts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountVesselManagementDetail
    {
        [DataMember]
        public string WelnerenVesselName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WelnerenAuxcode { get; set; }
        /// <summary>
        /// Start and end dates are nullable and kept as separate members, so no ordering between
        /// WelnerenManageStart and WelnerenManageEnd, or between the purchase pair, is checked
        /// here.
        /// </summary>
        [DataMember]
        public DateTime? WelnerenManageStart { get; set; }
        [DataMember]
        public DateTime? WelnerenPurchStart { get; set; }
        /// <summary>
        /// The five Auth amounts are nullable decimals, so null stays distinct from a limit of 0.
        /// </summary>
        [DataMember]
        public decimal? WelnerenAuthLevel1 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel2 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthLevel3 { get; set; }
        [DataMember]
        public decimal? WelnerenAuthOfficeLimit { get; set; }
        [DataMember]
        public decimal? WelnerenAuthVesselLimit { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// VmoId also appears inside VesselManagementOfficeType, and nothing here keeps the two
        /// equal.
        /// </summary>
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string WelnerenContractCompany { get; set; }
        [DataMember]
        public DateTime? WelnerenManageEnd { get; set; }
        [DataMember]
        public string WelnerenAlternativeCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string WelnerenRegOwner { get; set; }
        [DataMember]
        public DateTime? WelnerenPurchEnd { get; set; }
        /// <summary>
        /// WelnerenManageActive is an int rather than a bool, so values beyond 0 and 1 pass
        /// through.
        /// </summary>
        [DataMember]
        public int WelnerenManageActive { get; set; }
        /// <summary>
        /// Both nested contracts are null unless filled; Vessel carries its own VesId, which
        /// nothing here ties to the VesId member.
        /// </summary>
        [DataMember]
        public AccountVesselManagementOfficeTypeDetail VesselManagementOfficeType { get; set; }
        [DataMember]
        public AccountVesselDetail Vessel { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string WelnerenGroupEffectiveClient { get; set; }
        [DataMember]
        public string VlkIdInvoiceType { get; set; }
        [DataMember]
        public string WelnerenOwner { get; set; }
    }
}
