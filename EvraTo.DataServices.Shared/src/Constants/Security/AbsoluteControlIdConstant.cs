/*
 * Defines public string constants whose values are upper-case, hyphenated GUID-style text, one per
 * named control, so other code can refer to each one by name instead of repeating the literal. The
 * class has no state and no methods; all it keeps is the pairing of each name with its value.
 * Because the members are const, the C# compiler copies each value into every assembly that
 * references it, so a changed value reaches a consuming assembly only after that assembly is
 * rebuilt. Names and values are not one-to-one in every case, as the note on
 * Menu_ShowVesselAccountingCompany shows.
 */
namespace EvraTo.DataServices.Shared.Constants.Security
{
    /// <summary>
    /// The class is not static, so it can be instantiated, but an instance carries nothing; C#
    /// allows a const member to be reached only through the type name, as in
    /// AbsoluteControlIdConstant.Menu_Orders, not through an instance.
    /// </summary>
    public class AbsoluteControlIdConstant
    {
        #region New Guids
        /// <summary>
        /// The values are strings rather than Guid, so they can appear as attribute arguments and
        /// as switch case labels, where only compile-time constants are allowed. Comparing them
        /// with a Guid needs care over case: Guid.Parse of this value followed by ToString() gives
        /// a62b7d65-6cdb-424b-bc8a-84726864db8c, which is not equal to the constant under ordinal
        /// comparison and matches only with StringComparison.OrdinalIgnoreCase.
        /// </summary>
        public const string Menu_ShowOutstandingInvoice = "A62B7D65-6CDB-424B-BC8A-84726864DB8C";
        public const string Menu_ShowAccountsPayableOverview = "63A0D3F9-C311-45A8-A5EA-9830BE676739";
        public const string Menu_ShowVesselCostApproval = "20A9E7CC-D278-42C3-AA0A-E3058A1874D8";
        public const string Menu_ShowRegisterNonPOInvoiceOrCreditNote = "AD1919E3-5012-4021-8954-95A4BFD50965";
        /// <summary>
        /// Vessel and entity variants, such as this member and Menu_ShowEntityPurchaseLedger on the
        /// next line, carry different values, so a check against one never matches the other, and a
        /// caller that must accept both has to test both.
        /// </summary>
        public const string Menu_ShowVesselPurchaseLedger = "14438CE6-B34B-4A09-A277-FE9A0F3D03B4";
        public const string Menu_ShowEntityPurchaseLedger = "5DF2C47A-3D2E-4B46-A1ED-4C5B523F93DE";
        public const string Menu_ShowSalesLedger = "7E455F5C-7716-4FFF-8964-5BF9333A1F46";
        /// <summary>
        /// Separate from Menu_ShowEntityAccountsPayable further down and from the payment-run
        /// member on the next line; names that share a prefix do not share or contain each other's
        /// value.
        /// </summary>
        public const string Menu_ShowVesselAccountsPayable = "018B60F4-E9A5-4823-B8A9-B8EA8E1A3DE2";
        public const string Menu_ShowVesselAccountsPayablePaymentRunEnquiries = "5EB384D5-4DD1-47DD-A891-5E44F42FE341";
        public const string Menu_ShowInvoiceOperations = "F9E177E1-1886-4E84-9230-17014B91B3E8";
        public const string Menu_ShowAdministrativeTools = "41B022BF-1BD0-4434-860B-14FBFA857967";
        public const string Menu_ShowManageSchedule = "2076A4DC-509F-4EFC-87B7-FA9FA5A5E58B";
        /// <summary>
        /// Menu_ShowVesselAccountingCompany1 holds this same value, so both names resolve to one
        /// identifier and a lookup by value cannot tell which name was meant; giving either a new
        /// value would turn them into two separate identifiers.
        /// </summary>
        public const string Menu_ShowVesselAccountingCompany = "74344E9F-C8F5-4C7A-B73B-90EFEF679386";
        /// <summary>
        /// The chart-of-accounts members have five separate values: entity here, vessel on the next
        /// line, and master, vessel client and entity client further down, so none of them stands
        /// in for another.
        /// </summary>
        public const string Menu_ShowEntityChartOfAccounts = "4487FFC1-98A3-4FC3-9351-8E6B3E023CCB";
        public const string Menu_ShowVesselChartOfAccounts = "AF6F04AF-D111-40E6-87F3-9259762EF6DB";

        public const string Menu_ShowCurrencyRateMaintainer = "09DB211A-48E0-4583-B8FF-C2CD32EDA8FD";
        /// <summary>
        /// One of four auxiliary members, together with Menu_ShowEntityAuxiliaryMaintenance and the
        /// vessel and entity flag-maintenance members, and each of the four has its own value.
        /// </summary>
        public const string Menu_ShowVesselAuxiliaryMaintenance = "BA15E4A9-8AA5-4910-B794-A346432999ED";
        public const string Menu_DocumentMaintainer = "C1812C90-D9EC-46E5-9C2A-9EA87774DBFF";
        public const string Menu_RankMaintainer = "213C3CD9-3276-41B9-971F-9A033A02DEEC";
        /// <summary>
        /// Menu_ContractMaintainer1 has a different value, so the numeric suffix marks a separate
        /// identifier rather than an alias; the same is true of the suffixed report names later on,
        /// but not of Menu_ShowVesselAccountingCompany1.
        /// </summary>
        public const string Menu_ContractMaintainer = "6CC15769-B5CF-4826-8A38-F3B0775B6836";
        public const string Menu_PayscaleTemplateMaintainer = "8FB81E6A-5F2E-4692-8FCC-0FE9D1FF7CFE";
        /// <summary>
        /// Three wage-scale members have separate values: this one, Menu_CBAWageScale and
        /// Menu_WageScalesTypes.
        /// </summary>
        public const string Menu_WageScaleMaintainer = "CE5C205A-77FD-4429-93E5-7DAD1B4C7725";
        public const string Menu_CertificateMaintainer = "59289428-456E-4414-ADB1-20C0ECC280A9";
        public const string Menu_GenericRiskAssessment = "30136040-33B9-4833-A43D-36922B352050";
        public const string Menu_HODOverview = "BB2A56EF-D4F9-4C12-BD24-854EEAFCF8BC";
        public const string Menu_Crew = "15A868A7-1609-4D96-900E-7DE6AE1D652A";
        public const string Menu_ComponentRotation = "4AC9457B-8E2C-4D0C-A3C0-F362FF3C4A6D";
        public const string Menu_CounterReadings = "D094749E-8DF9-4816-B53D-2B49A8522F9A";
        public const string Menu_Jobs = "9BFA0E83-09CB-4A06-BE26-33F9412B15F9";
        public const string Menu_WorkBasket = "0399CE5B-96EC-480D-82CD-06C2EA3D3336";
        public const string Menu_WorkHistory = "BB965726-6348-4270-8220-C9DD3914D57F";
        public const string Menu_Components = "319ED327-5E61-4DC0-B360-B9DB1A370170";
        public const string Menu_ConsumablesAndSpareParts = "512A20C3-ED06-45A9-AAE5-E1E21A381991";
        public const string Menu_Orders = "50DF7E9F-2F29-43D8-AB06-4691BEDF4242";
        public const string Menu_GeneratedFormsMaintainer = "01A8F85B-89DE-4E6C-90F3-05875810911A";
        public const string Menu_ShowCreditNoteReasonAR = "FECD626F-F399-416A-AC28-8E23CE68AAA1";
        public const string Menu_ContractTemplateMaintainer = "EA063F25-FC92-451A-9B34-36445AACB13F";
        public const string Menu_ReportForms = "8F1958ED-2CA7-4BB7-9432-28C9D4595F93";
        public const string Menu_ShowEntityAccountsPayable = "F438C236-EE9E-410E-BAF5-92449493E705";

        public const string Menu_MasterChartOfAccounts = "FEB1DFF0-AE88-413D-8CB5-BE6BFCBF7C6A";
        public const string Menu_ShowConfigureRateSchedule = "DAC01C61-C254-4DA6-BAA7-2FE2442745AC";
        /// <summary>
        /// Has a different value from Menu_ShowVesselAccountingCompany, so the entity and vessel
        /// accounting-company identifiers never match each other.
        /// </summary>
        public const string Menu_EntityAccountingCompany = "20C6A679-0779-49BF-B5F3-80581EDB291E";
        public const string Menu_VesselClientChartOfAccounts = "1DA165DA-7671-4369-9AB5-65DC1946CC81";
        public const string Menu_PTOMTypeMaintainer = "B6E4AF79-F89A-449A-B1D4-F58045E87663";
        public const string Menu_PTOMCategoryMaintainer = "52E28052-ED79-4744-A556-3FAC116F628D";
        public const string Menu_PTOMRoleMaintainer = "54863E33-CFFC-4A26-9ABC-7B94E725DA0C";
        public const string Menu_PTOMInventoryMaintainer = "11244C90-3771-4BC2-A843-41530C22C318";
        public const string Menu_ReplicationDetails = "7EF12C97-7694-440F-B1B7-9CFAD459A530";
        public const string Menu_EventLogs = "C7FE39DC-B630-425B-A060-CAC94750184E";
        public const string Menu_FailedRecords = "A46DA6C0-D415-4FEC-9594-C1F2B4259540";
        public const string Menu_DatabaseHealthRecord = "53FF6BF8-6C65-4DC2-9E04-70327E93688B";
        public const string Menu_RunningProcess = "8292D098-F5EC-4902-8ADB-8185E993449D";
        public const string Menu_NewRecordHistory = "E3B54DC0-04B3-477C-825B-9CCC48BD3051";
        public const string Menu_ManageSiteDetails = "B114D48E-88D6-4F91-8EC9-D53717A5A997";
        public const string Menu_FieldRelationShipDetails = "D275B3C4-4046-4CF6-B5DA-9F6073E001EC";
        public const string Menu_PackageGeneration = "7242D726-B21F-4A67-B96A-280EFA31684F";
        public const string Menu_RecordGeneration = "424BFAE1-AB6F-4B73-B72E-EB1BED18F2D8";
        /// <summary>
        /// Has a different value from Menu_ManageSchedule near the top, despite the related name.
        /// </summary>
        public const string Menu_HUBSchedulerFrequency = "AEDBE805-0AE4-43D5-929C-7402425CD319";
        public const string Menu_ImportPackage = "EF83639F-E4B0-41B0-9122-5287E3EF8405";
        public const string Menu_ExportPackage = "76A61D3B-857E-40BF-AB94-2A6CB1378C85";
        public const string Menu_BackupDatabase = "6FF64BD2-00F2-4363-955B-ADE05D2C36EA";
        public const string Menu_TableAndFieldMapping = "90AE0450-C583-418C-96EE-4943158E288D";
        public const string Menu_ManageReplicationSyncProfile = "DB8F1776-2BC8-4B53-8BCF-353651A973E4";
        public const string Menu_ShowEntityAuxiliaryMaintenance = "FFCE38D6-C7EF-4C45-B18C-EE70E58BCFCC";
        public const string Menu_ShowProfitAndLossReport = "3C9FE730-03C8-4F06-B1A2-3DA67662B646";
        public const string Menu_CrewManagement = "346RENTEVIA25-8050-4F0B-AF4F-1CB0318DC698";
        public const string Menu_CashAccount = "A00052F0-E72B-4B9D-BDF6-EDE6006234DC";
        public const string Menu_WelfareAccount = "E410A79E-88F8-4052-9A6A-82DBFA51BC2B";
        public const string Menu_SlopchestAccount = "787CECD0-1B2F-4E2D-9F69-3B34C5E2E220";
        public const string Menu_CrewEarningDeduction = "9A5F9D00-14F1-44DC-9BFC-103F5D900CB5";
        public const string Menu_Payroll = "863A674A-0B53-4C6C-B3E7-61AB24B6F02E";
        public const string Menu_OnboardCrewingMaintenance = "B883F49E-4600-41E8-9209-7E7A8958C6C9";
        public const string Menu_GlobalSettings = "4BBC8F2F-6985-453B-870B-BEED0E67E033";
        public const string Menu_ChangeVesselConfiguration = "E2DCD10F-BFC5-4EC0-AE86-178D21A4E0A2";
        public const string Menu_VesselSearch = "2DC319AA-57A6-4CC9-B5C4-C7003472B9DF";
        public const string Menu_ShowBalanceSheetReport = "AA7593C6-2FCE-486F-95FA-8F5A4690E787";
        public const string Menu_ShowEntityAuxiliaryFlagMaintenance = "4344E37E-B733-4AC5-A9C5-72F1423265D3";
        public const string Menu_EntityClientChartOfAccounts = "70CD1806-F983-4C11-8976-D37B0BAA0709";
        public const string Menu_MaintainTaxCode = "91E444D8-A125-459A-B205-6928315BB3C5";
        public const string Menu_VesselCompanyBank = "1722C630-065F-4D03-B2FD-663BD03A9D59";
        public const string Menu_EntityCompanyBank = "BBF1D09C-DCBA-4BE9-9B7F-F5B43C0D522D";
        public const string Menu_ShowVesselAuxiliaryFlagMaintenance = "0CAFF681-3907-4117-B025-646E1A4F66DE";
        public const string Menu_PackageList = "24B661C0-A24E-4E56-AC94-6B19DC198EEA";
        public const string Menu_TaskManager = "B0E01844-F9AC-47EE-9466-BACE17DBA9DC";
        public const string Menu_DocumentVerification = "1B6EEB48-5994-4AEB-9EF4-554C2256A366";
        public const string Menu_VesselAccountController = "4D913D59-AB86-44E3-A1F7-5BB02539C5AA";
        public const string Menu_EntityAccountController = "824D45CD-6F36-4623-9623-9253B57C37B4";
        /// <summary>
        /// The vessel and entity roll-and-clear values differ, and so do the exchange-revaluation
        /// pair, the company-bank pair and the account-controller pair declared nearby.
        /// </summary>
        public const string Menu_VesselRollAndClear = "3C67F853-9689-4E50-AA78-6B1D45732277";
        public const string Menu_EntityRollAndClear = "91B79F83-5BA6-4DE8-B503-1682ECC2BBD9";
        public const string Menu_RunningCostsDrillDown = "6C1F41C9-6AFE-4095-AE61-2B61FD70AA3F";
        public const string Menu_VesselExchangeRevaluation = "CDB9CDCE-B1A6-4EED-B9D8-837161F06BFC";
        public const string Menu_EntityExchangeRevaluation = "8A22A1D6-5259-472D-ADB2-51669AA8F9C0";
        public const string Menu_MainEnginePerformance = "0DCAD625-8AC3-48F6-8C77-83B18BA58A9F";
        public const string Menu_GeneratorPerformance = "90CB4DD2-4382-43DE-870E-35C19DFFA9FC";
        public const string Menu_VesselDashboard = "7846D27A-C21F-4018-98AA-AA71098E8651";
        /// <summary>
        /// Standard and client report definitions for vessels use two separate values.
        /// </summary>
        public const string Menu_ShowVesselStandardReportsDefinition = "FC983306-C871-453F-BDA9-51F7C2D68B42";
        public const string Menu_ShowVesselClientReportsDefinition = "370C2361-D9E4-42C8-9CF8-F510D43420B3";
        public const string Menu_ShowVesselPurchaseOrderAndInvoiceAccruals = "E870D741-E275-4CE5-95AC-433D1B69FFDA";
        /// <summary>
        /// Menu_SEEMP further down holds a different value, so the plain and maintainer forms are
        /// separate identifiers.
        /// </summary>
        public const string Menu_SEEMPMaintainer = "3BFE2E02-09AB-4E5D-B83F-55AF91B073A8";
        public const string Menu_EntityAccountsPayablePaymentRunEnquiries = "803C85C0-A584-4395-AEC1-E1E4E50DE4BA";
        public const string Menu_PositionList = "7161D6CC-A439-40E2-AECF-7506AC74AAFB";
        public const string Menu_ShowVesselOtherAccruals = "174ACB7A-E27F-463D-8C31-89F463B5B46B";
        public const string Menu_EntityInvoiceAccrual = "E03F81F7-2415-4F8F-8357-1633A24381C7";
        public const string Menu_SEEMP = "553082E3-9AD5-44F0-BBEC-852B67795A00";
        public const string Menu_EUMRV = "9FA43B52-9E8A-4879-92FA-EBE623C2851D";
        public const string Menu_BudgetMaintainer = "5865145D-72E4-4335-955E-1C32C0240F0E";
        public const string Menu_CBAWageScale = "B56F58CA-C4B4-4B37-8C1A-844A2242379E";
        public const string Menu_FixedInvoice = "73FF1B0E-04ED-4EC7-9E94-2D6944F18176";
        public const string Menu_MinimumSafeManning = "8D872FC8-58BE-48DE-B13E-1BED52C54A57";
        public const string Menu_ShowSalesInvoiceTemplate = "0414C1F0-20DE-4178-A2E4-C22954061FC2";
        public const string Menu_RunningCostReCalculation = "AC8BC569-7D5E-4814-8169-288A9A8063AB";
        /// <summary>
        /// Menu_TrialBalance two lines down has a different value, so the client and plain
        /// trial-balance identifiers do not overlap.
        /// </summary>
        public const string Menu_ClientTrialBalance = "1B8768AB-1714-4060-8880-41C0E0873EEE";
        public const string Menu_GroupInvoicesPaid = "F01A0FD0-D2E8-411F-89A0-72025863CEBF";
        public const string Menu_TrialBalance = "0F84D3FD-6A11-4723-B181-EC6F8C3F8942";
        public const string Menu_VoyageResults = "01912A9E-6866-484F-900C-045EEE6EE250";
        public const string Menu_ClientAccountsLedger = "05977C33-4DBC-4D05-B147-6E122190BFEE";
        public const string Menu_CommitmentsListing = "76975511-2E81-425A-B039-E8F963049354";
        public const string Menu_OrderAccrualReport = "9E7111F3-9565-4882-B330-FCC1305CCDB6";
        public const string Menu_OutstandingDeliveryInformationReport = "8861B7BA-7B9D-4686-A8F4-F3C4BAD9A9C5";
        public const string Menu_OutstandingOrderByAccountReport = "2B563568-8A3E-44BD-96AF-0AF94B81FBA9";
        public const string Menu_SupplierPurchaseOrderReport = "696287D5-E938-4E3B-AED5-6F7A16E6EB69";
        public const string Menu_VesselOrderStatusReport = "80470612-42E4-4418-AFFA-781F2076BD83";
        public const string Menu_VesselStoredOrdersReport = "F3CD161B-4E21-403F-B2CC-8FFEF6240F43";
        public const string Menu_PurchasingInvoiceComparisonReport = "BB962E28-18FE-4093-ABA3-55B4EBE767D2";
        public const string Menu_PurchasingDisputedInvoicesReport = "4BE75E7B-1CA3-4153-9853-C72EE68EEF58";
        /// <summary>
        /// The base, suffix 1 and suffix 2 forms of the purchasing invoice-comparison and
        /// disputed-invoice reports hold six different values in all, so code that must respond to
        /// every form has to list all six.
        /// </summary>
        public const string Menu_PurchasingInvoiceComparisonReport1 = "082C93E5-C9E7-4342-9DEF-1407F168CB58";
        public const string Menu_PurchasingDisputedInvoicesReport1 = "B7A4A9C6-88B1-4229-8335-105BD284D61A";
        public const string Menu_WageScalesTypes = "70C6976C-AE55-4073-A908-9CB8D0BBF575";
        public const string Menu_TravelAirfare = "48DAE4BD-1A52-4FC9-B749-305AC9C65110";
        public const string Menu_TravelPortAgency = "E6E99148-8ACD-472F-A48F-F7B0A84AC122";
        public const string Menu_OtherCrewCost = "6AC96698-F1AB-4E6D-A557-C14F0C0B72A8";
        public const string Menu_Seniority = "542C0BAA-89DB-4175-90EB-CF167A7D7011";
        public const string Menu_ContractLength = "F0B2FF84-37E1-44CA-8F40-C9A02EAFE3A0";
        public const string Menu_ChaseMaintainer = "59491DFF-6714-4664-B17D-F8DB4711682A";
        public const string Menu_ContractMaintainer1 = "D2892A43-88CE-41BB-84C7-D4A7BAC4009E";
        public const string Menu_OrderAccrualReport1 = "88C0062F-D168-479E-9740-8A33D63BD5E2";
        public const string Menu_OutstandingDeliveryInformationReport1 = "8B24C231-2D35-4FDF-8AEC-96A5379BBD50";
        public const string Menu_OutstandingOrderByAccountReport1 = "F09A2191-EA65-4734-B69B-1E1D708F0C23";
        public const string Menu_ManageUser = "E4F1EEA8-3B61-4833-BF97-277EC3C2CCD6";
        public const string Menu_AccessRole = "697B13AA-65C5-4D8D-941A-A0E6A14BFE55";
        public const string Menu_ManageControls = "3F7958F0-D687-40D8-9A3E-88542F909B94";
        public const string Menu_ManageFleet = "41083600-0A18-406B-91A7-6462066DF4BA";
        /// <summary>
        /// Authorised enquiries and plain enquiries have separate values, and the stage members
        /// that follow, for enquiries, freight orders, purchase orders and requisitions, are also
        /// distinct from each other.
        /// </summary>
        public const string Menu_ShowAuthorisedEnquiriesStage = "F87127A5-9648-4BBF-B768-087AB1218B61";
        public const string Menu_ManageModule = "817E53CC-9D4C-44C7-B8B6-C3226D6F0F6B";
        public const string Menu_ShowEnquiriesStage = "B7A0618B-8640-4AAA-860E-A4BBA9A96997";
        public const string Menu_ShowFreightOrdersStage = "60FD94FB-810E-4971-B53D-6522D93271C1";
        public const string Menu_ShowPurchaseOrdersStage = "7DF38475-107B-41AC-ACE3-3007ECC31DFD";
        public const string Menu_ShowRequisitionStage = "6FC1665B-6D01-493E-8BA9-6A8D696D503B";
        /// <summary>
        /// Suffix 1 counterparts of the supplier purchase order, vessel order status and vessel
        /// stored orders reports declared earlier, each with a value different from its unsuffixed
        /// name.
        /// </summary>
        public const string Menu_SupplierPurchaseOrderReport1 = "EFD88410-AEAD-480C-830A-12CE665038B4";
        public const string Menu_VesselOrderStatusReport1 = "09B6170F-B093-429A-B118-E045E9441917";
        public const string Menu_VesselStoredOrdersReport1 = "18DAD9CE-5AF3-4F83-9755-34D988376FA8";
        public const string Menu_PurchasingInvoiceComparisonReport2 = "A24D7A56-D3A9-44DE-B7D5-8539EDA7887D";
        public const string Menu_PurchasingDisputedInvoicesReport2 = "0C8956E7-A4A2-4091-9971-0E59C79E3310";
        public const string Menu_NewOpportunities = "BAD7A08A-B295-4F0C-A395-B9D31F3ED171";
        /// <summary>
        /// Because this value equals Menu_ShowVesselAccountingCompany, a switch that lists both
        /// names as case labels does not compile, since C# rejects two case labels with the same
        /// value.
        /// </summary>
        public const string Menu_ShowVesselAccountingCompany1 = "74344E9F-C8F5-4C7A-B73B-90EFEF679386";
        /// <summary>
        /// The entity counterpart of Menu_ShowVesselCostApproval, with its own value; the entity
        /// non-PO register member on the next line also differs from its vessel counterpart.
        /// </summary>
        public const string Menu_ShowEntityCostApproval = "BE8A7858-6EB9-43F7-9ABF-1BB3FBFE65DE";
        public const string Menu_ShowRegisterEntityNonPOInvoiceOrCreditNote = "6E8B386A-F91B-4064-97D6-9CF62C60D63F";        
        /// <summary>
        /// A new member that reuses a value already in the list becomes another alias, like
        /// Menu_ShowVesselAccountingCompany1, so any new value has to be checked against the
        /// existing ones.
        /// </summary>
        public const string Menu_AccountsLibrary = "52D38085-FE32-4517-BB53-4807FA007C1E";
        #endregion

    }

}
