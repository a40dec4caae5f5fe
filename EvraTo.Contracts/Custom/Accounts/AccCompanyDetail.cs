/*
 * Carries the settings of one accounting company keyed by CoyId, together with nested contracts
 * for its vessel management rows, company, chart headers and financial years. Because the nested
 * members are themselves data contracts, serializing an instance writes the whole graph. Nullable
 * and non-nullable members are mixed, so some settings can be absent while others always carry a
 * default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccCompanyDetail
    {
        /// <summary>
        /// Null unless set; each AccountVesselManagementDetail carries its own CoyId, and nothing
        /// here keeps it equal to this one.
        /// </summary>
        [DataMember]
        public List<AccountVesselManagementDetail> VesselManagementDetail { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyCurr { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value is sent as the AccountingCompanyType value 0.
        /// </summary>
        [DataMember]
        public AccountingCompanyType CoyCoyType { get; set; }
        [DataMember]
        public string CoyLocalCurr { get; set; }
        [DataMember]
        public DateTime? CoyFinYearStart { get; set; }
        /// <summary>
        /// Company, ChartHeader and ClientChartHeader are nested contracts that stay null when
        /// absent from the message.
        /// </summary>
        [DataMember]
        public AccountCompanyDetail Company { get; set; }
        [DataMember]
        public DateTime? CoyGeneralLedgerCutoffDate { get; set; }
        [DataMember]
        public bool? CoyReqApproval { get; set; }
        [DataMember]
        public DateTime? CoyFinYearEnd { get; set; }
        [DataMember]
        public bool? CoyPostFixtureDataLoy { get; set; }
        [DataMember]
        public string CoyCmpName { get; set; }
        /// <summary>
        /// CoyMultiVessel, CoyInactive and several other members are bytes rather than bools, so
        /// any value from 0 to 255 passes through unchanged and callers decide for themselves what
        /// a non-zero value means.
        /// </summary>
        [DataMember]
        public byte CoyMultiVessel { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        /// <summary>
        /// Null unless set; the contract imposes no order on the financial years in the list.
        /// </summary>
        [DataMember]
        public List<AccountingFinancialYearDetail> AccountingFinancialYears { get; set; }
        [DataMember]
        public bool? CoyReqApprovalBankVoucher { get; set; }
        [DataMember]
        public byte CoyInactive { get; set; }
        [DataMember]
        public string AbsId { get; set; }
        /// <summary>
        /// Non-nullable enum, sent as its 0 value when not set.
        /// </summary>
        [DataMember]
        public AccountingCompanyStatusCode AccountingCompanyStatusCode { get; set; }
        [DataMember]
        public bool? CoySalesInvServicePeriodDates { get; set; }
        [DataMember]
        public DateTime? CoyMgmtStart { get; set; }
        [DataMember]
        public bool? CoyDocForVoucherSubmitRequired { get; set; }
        [DataMember]
        public ChartHeaderDetail ChartHeader { get; set; }
        [DataMember]
        public DateTime? CoySalesLedgerCutoffDate { get; set; }
        [DataMember]
        public DateTime? CoyDateDeactivated { get; set; }
        [DataMember]
        public DateTime? CoyMgmtEnd { get; set; }
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public short? CoyFinYearPeriod { get; set; }
        [DataMember]
        public string CoyBankAccount { get; set; }
        [DataMember]
        public string CoyLogoFileName { get; set; }
        [DataMember]
        public bool CoyAltInvAddress { get; set; }
        /// <summary>
        /// Six separate string members, CoyInvaddr1 to CoyInvaddr6, rather than a list, so there
        /// are always exactly six slots.
        /// </summary>
        [DataMember]
        public string CoyInvaddr1 { get; set; }
        [DataMember]
        public string CoyInvaddr2 { get; set; }
        [DataMember]
        public string CoyInvaddr3 { get; set; }
        [DataMember]
        public string CoyInvaddr4 { get; set; }
        [DataMember]
        public string CoyInvaddr5 { get; set; }
        [DataMember]
        public string CoyInvaddr6 { get; set; }
        [DataMember]
        public string CoyContractCompany { get; set; }
        [DataMember]
        public string CoyReportingOrAlternativeCode { get; set; }
        [DataMember]
        public string CoyHomeServer { get; set; }
        [DataMember]
        public byte CoyClient { get; set; }
        [DataMember]
        public byte CoyVoyage { get; set; }
        [DataMember]
        public byte CoyPledger { get; set; }
        [DataMember]
        public byte CoySledger { get; set; }
        /// <summary>
        /// CoyUpdatedOn is a non-nullable DateTime, so an unset value is sent as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime CoyUpdatedOn { get; set; }
        [DataMember]
        public string CoyUpdatedBy { get; set; }
        [DataMember]
        public byte CoyFreightAccount { get; set; }
        [DataMember]
        public byte CoySecured { get; set; }
        [DataMember]
        public ClientChartHeaderDetail ClientChartHeader { get; set; }
        /// <summary>
        /// IsNew is a plain bool that defaults to false; nothing in this class sets it.
        /// </summary>
        [DataMember]
        public bool IsNew { get; set; }
        [DataMember]
        public string AscId { get; set; }
        [DataMember]
        public string CoyOwnerId { get; set; }
        [DataMember]
        public byte? CoyEntityApvalid { get; set; }
        [DataMember]
        public string CoyClientGrp1 { get; set; }
        [DataMember]
        public string CoyClientGrp2 { get; set; }
        [DataMember]
        public int? CoySplitFreight { get; set; }
        [DataMember]
        public byte? CoyPoreceivedOnly { get; set; }
        /// <summary>
        /// CoyClientRate is a float, keeping about seven significant digits, unlike the decimal
        /// amounts used in other contracts here.
        /// </summary>
        [DataMember]
        public float? CoyClientRate { get; set; }
        [DataMember]
        public bool? CoyClientRates { get; set; }
        [DataMember]
        public string CoyClientCurr { get; set; }
        [DataMember]
        public bool? CoyEnableExcel { get; set; }
        [DataMember]
        public byte? CoyGrpIntCmpStlmntPart { get; set; }
        /// <summary>
        /// TravelType is a nullable bool, so it has exactly three states: true, false and null.
        /// </summary>
        [DataMember]
        public bool? TravelType { get; set; }
        [DataMember]
        public bool? CoyApsupplierGroup { get; set; }
        [DataMember]
        public bool? CoyPrchLineInv { get; set; }
        [DataMember]
        public bool? CoyExcludeFromAutoScheduleClose { get; set; }
        [DataMember]
        public string CoyFinYearPeriodUnit { get; set; }
        [DataMember]
        public string CoySourceId { get; set; }
        [DataMember]
        public string CoyOfficeSubGroup { get; set; }
        [DataMember]
        public bool? CoyConsolidateDetItems { get; set; }
        [DataMember]
        public bool? CoyExcludeVesNameInPaymentXml { get; set; }
    }
}
