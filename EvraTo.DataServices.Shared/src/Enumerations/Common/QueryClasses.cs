/*
 * Declares the shared enumerations for catalogue and entity-order audit-log events, fleet types,
 * form parent and group tables, email templates, master-table modules, invoice PO account types,
 * modules and notification actions. Many members carry an EnumValueData attribute that pairs a
 * display Name with a KeyValue string, and that attribute is the only link from a member to those
 * strings. Each member's integer comes from declaration order unless it is written out, so the
 * integer and the KeyValue are separate and often differ. Explicit numbers at the end of several
 * enums continue the implicit run, so inserting a member earlier in a list shifts every later
 * implicit integer and can make it collide with an explicit one.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// Event Log Catalog Association
    /// </summary>
    public enum EntCatalogAuditLogEventType
    {
        /// <summary>
        /// Create catalogue
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Create catalogue", KeyValue = "GLAS00000001")]
        CreateCatalogue,
        
        /// <summary>
        /// Edit catalogue
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Edit catalogue", KeyValue = "GLAS00000002")]
        EditCatalog,
        
        /// <summary>
        /// Attach supplier
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Attach supplier", KeyValue = "GLAS00000003")]
        AttachSupplier,
        
        /// <summary>
        /// Delete supplier
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Delete supplier", KeyValue = "GLAS00000004")]
        DeleteSupplier,
        
        /// <summary>
        /// Add supplier price
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Add supplier price", KeyValue = "GLAS00000005")]
        AddSupplierPrice,

        /// <summary>
        /// Map Company
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Map Company", KeyValue = "GLAS00000006")]
        MapCompany,

        /// <summary>
        /// UnMap Company
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Unmap Company", KeyValue = "GLAS00000007")]
        UnMapCompany,

        /// <summary>
        /// Add catalogue item
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Add catalogue item", KeyValue = "GLAS00000008")]
        AddCatalogueItem,

        /// <summary>
        /// Remove catalogue item
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Remove catalogue item", KeyValue = "GLAS00000009")]
        RemoveCatalogueItem,

        /// <summary>
        /// Map Category
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Map category", KeyValue = "GLAS00000010")]
        MapCategory,

        /// <summary>
        /// Unmap Category
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Unmap category", KeyValue = "GLAS00000011")]
        UnmapCategory,
    }

    /// <summary>
    /// Fleet Type
    /// </summary>
    public enum FleetType
    {
        /// <summary>
        /// Office Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Office", KeyValue = "O")]
        Office,

        /// <summary>
        /// Client Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Client", KeyValue = "C")]
        Client,

        /// <summary>
        /// User Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "User", KeyValue = "U")]
        User,

        /// <summary>
        /// Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Fleet", KeyValue = "F")]
        Fleet,

        /// <summary>
        /// Planning
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Planning", KeyValue = "P")]
        Planning,
        
        /// <summary>
        /// Group Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Group", KeyValue = "G")]
        Group,

        /// <summary>
        /// Payroll Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll Fleet", KeyValue = "R")]
        PayrollFleet,

        /// <summary>
        /// Account
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Account Fleet", KeyValue = "A")]
        AccountFleet,

        /// <summary>
        /// Moto Moco Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Moto Moco Fleet", KeyValue = "M")]
        MotoMoco,

        /// <summary>
        /// Fund Request Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Fund Request Fleet", KeyValue = "X")]
        FundRequestFleet,

        /// <summary>
        /// Post Fixture Fleet
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Post Fixture Fleet", KeyValue = "Y")]
        PostFixtureFleet,
        /// <summary>
        /// Account and the explicit members after it continue the implicit run, which ends with
        /// PostFixtureFleet at 10 (Office 0, Client 1, User 2 and so on). Apart from C and Users,
        /// none of these members has an EnumValueData attribute, so they have no display Name or
        /// KeyValue.
        /// </summary>
        Account = 11,
        /// <summary>
        /// AccountsFleet (12) is a separate member from AccountFleet (7); the two names differ by
        /// one letter and hold different values.
        /// </summary>
        AccountsFleet = 12,
        AccountsManagers = 13,
        /// <summary>
        /// C gets the same Name and KeyValue as Client, so whichever of the two members a value is
        /// read through, its attribute reads "Client" and "C".
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Client", KeyValue = "C")]
        C = Client,
        /// <summary>
        /// ClaimsManagers is 15, not 14, because C reuses Client's value 1 and takes no new number,
        /// so 14 is never used.
        /// </summary>
        ClaimsManagers = 15,
        /// <summary>
        /// ClientFleet (16) and Clientfleet (17) differ only in letter case; C# keeps them as two
        /// members, so parsing text into this enum must keep the exact case to get the intended
        /// one.
        /// </summary>
        ClientFleet = 16,
        Clientfleet = 17,
        CompanyFleet = 18,
        Dynamic = 19,
        DynamicOffice = 20,
        FleetMessage = 21,
        Management = 22,
        Manager = 23,
        /// <summary>
        /// NoValue is an ordinary member with the value 24. The default of a FleetType field or
        /// variable is 0, which is Office, not NoValue.
        /// </summary>
        NoValue = 24,
        Owned = 25,
        Owner = 26,
        Owning = 27,
        /// <summary>
        /// Payroll (28) is separate from PayrollFleet (6), and PlanningFleet (29) and PostFixture
        /// (30) below are likewise separate from Planning (4) and PostFixtureFleet (10).
        /// </summary>
        Payroll = 28,
        PlanningFleet = 29,
        PostFixture = 30,
        QuadenixMaintainerFleet = 31,
        Request = 32,
        ShipFleet = 33,
        Technical = 34,
        TechnicalFleet = 35,
        /// <summary>
        /// UserFleet is 36, while UsersFleet below is 38, and Users is an alias with the value 2.
        /// </summary>
        UserFleet = 36,
        /// <summary>
        /// Users is declared as User, so it holds the value 2 and carries User's Name and KeyValue.
        /// Converting the integer 2 back to FleetType gives a value equal to both User and Users,
        /// and ToString may show either name.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "User", KeyValue = "U")]
        Users = User,
        /// <summary>
        /// UsersFleet jumps to 38 because Users takes no new number, so 37 is unused.
        /// </summary>
        UsersFleet = 38,
    }

    /// <summary>
    /// Form Parent Table
    /// </summary>
    public enum FormParentTable
    {
        /// <summary>
        /// Vessel Visit Type
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "VESVISIT", KeyValue = "GLAS00000001")]
        VesVisit,

        /// <summary>
        /// PPM Work Order History
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "PPMWorkOrderHistory", KeyValue = "GLAS00000002")]
        PPMWorkOrderHistory,
        /// <summary>
        /// Group continues at 2 after PPMWorkOrderHistory (1). From here to the end, no member has
        /// an EnumValueData attribute, so only VesVisit and PPMWorkOrderHistory have a Name and
        /// KeyValue.
        /// </summary>
        Group = 2,
        HDM = 3,
        HDMWorkOrder = 4,
        /// <summary>
        /// HOTEL_DEFECT (5) and HotelDefect (7) are distinct members with different values, so code
        /// that matches on a table name must use the exact spelling it expects.
        /// </summary>
        HOTEL_DEFECT = 5,
        /// <summary>
        /// HOTEL_DEFECT_WO_MAINTENANCE_HISTORY is 6 and sits between the two hotel-defect
        /// spellings. Reordering these explicit lines does not change any value.
        /// </summary>
        HOTEL_DEFECT_WO_MAINTENANCE_HISTORY = 6,
        HotelDefect = 7,
        Inspection = 8,
        Job = 9,
        PJL = 10,
        ParentGroup = 11,
        /// <summary>
        /// PlannedJobLayout (12) is a different member from the attributed PPMJobLayout in
        /// FormGroupTable; values from FormParentTable and FormGroupTable are not interchangeable,
        /// even where their numbers match.
        /// </summary>
        PlannedJobLayout = 12,
        PlannedMaintenanceSystemVesselWorkOrderReport = 13,
        UserReportedDefects = 14,
        Vsl_PMS_WorkOrderAllocation = 15,
        WorkBasket = 16,
        WorkOrder = 17,
        /// <summary>
        /// WorkOrderDailyLog closes the list at 18. A new implicit member added after it would take
        /// 19, but one inserted before Group would push the attributed members' values into the
        /// explicit range.
        /// </summary>
        WorkOrderDailyLog = 18,
    }

    /// <summary>
    /// Form Group Table
    /// </summary>
    public enum FormGroupTable
    {
        /// <summary>
        /// Vesel Type Group
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "VesTypeGroup", KeyValue = "GLAS00000001")]
        VesTypeGroup,

        /// <summary>
        /// PPM Job
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "PPMJob", KeyValue = "GLAS00000002")]
        PPMJob,

        /// <summary>
        /// PPM Job Layout
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "PPMJobLayout", KeyValue = "GLAS00000003")]
        PPMJobLayout,
        /// <summary>
        /// Component continues at 3 after the three attributed members (VesTypeGroup 0, PPMJob 1,
        /// PPMJobLayout 2). None of the explicit members carries an EnumValueData attribute.
        /// </summary>
        Component = 3,
        FormTypeRWD = 4,
        HOTEL_DEFECT_JOB = 5,
        HotelDefectManager = 6,
        PMS = 7,
        PWO = 8,
        PlannedJobs = 9,
        PlanningJobLayoutGroup = 10,
        PmsComponent = 11,
        SystemArea = 12,
        /// <summary>
        /// UNDEFINED is the ordinary value 13. An uninitialised FormGroupTable is 0, which is
        /// VesTypeGroup.
        /// </summary>
        UNDEFINED = 13,
        Vsl_PMS_WorkOrderSignature = 14,
        WOVessel = 15,
        /// <summary>
        /// WorkOrder here is 16, while FormParentTable.WorkOrder is 17; the shared name does not
        /// mean a shared value.
        /// </summary>
        WorkOrder = 16,
        WorkOrderType = 17,
        /// <summary>
        /// c_HDM_PlannedJobSchedule ends the list at 18, so the next implicit member added after it
        /// would take 19.
        /// </summary>
        c_HDM_PlannedJobSchedule = 18,
    }

    /// <summary>
    /// Email Template
    /// </summary>
    public enum EmailTemplate
    {
        /// <summary>
        /// This template is used when a budget is marked as completed or requested for revision
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "This template is used when a budget is marked as completed or requested for revision", KeyValue = "GLAS00000001")]
        BudgetOptionStatusUpdate,

        /// <summary>
        /// This template is used when contract is sent for E-signature
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "This template is used when contract is sent for E-signature", KeyValue = "GLAS00000002")]
        CrewContractESignature,

        /// <summary>
        /// This template used where new policies are assigned to a crew
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "This template used where new policies are assigned to a crew", KeyValue = "GLAS00000003")]
        NewPolicyAssigned,

        

        /// <summary>
        /// Payslip Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Vessel Payslip Email Template", KeyValue = "GLAS00000004")]
        PayrollVesselPayslipEmailTemplate,

        /// <summary>
        /// Crew Payslip Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Crew Payslip Email Template", KeyValue = "GLAS00000005")]
        PayrollCrewPayslipEmailTemplate,

        /// <summary>
        /// Payroll Portage Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Portage Email Template", KeyValue = "GLAS00000006")]
        PayrollPortageEmailTemplate,

        /// <summary>
        /// Payroll Transaction Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Transaction Email Template", KeyValue = "GLAS00000007")]
        PayrollTransactionEmailTemplate,

        /// <summary>
        /// Payroll Allotment Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Allotment Email Template", KeyValue = "GLAS00000008")]
        PayrollAllotmentEmailTemplate,

        /// <summary>
        /// Payroll Initial Balance Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Initial Balance Email Template", KeyValue = "GLAS00000009")]
        PayrollInitialBalanceEmailTemplate,

        /// <summary>
        /// This template used where existing policies are assigned to a crew
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "This template used where existing policies are assigned to a crew", KeyValue = "GLAS00000014")]
        EditPolicyTemplate,

        /// <summary>
        /// This template used where all policies are signed by crew 
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "This template used where all policies are signed by crew", KeyValue = "GLAS00000015")]
        CompletedPolicyTemplate,

        /// <summary>
        /// IssueRFQB2B has the implicit integer 11 but the KeyValue "GLAS00000016". The integer and
        /// the key start to diverge at EditPolicyTemplate, which is integer 9 with key
        /// "GLAS00000014", so neither can be worked out from the other.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - B2B", KeyValue = "GLAS00000016")]
        IssueRFQB2B,

        /// <summary>
        /// IssueRFQMTML is integer 12 with key "GLAS00000017", keeping the offset of 5 set at the
        /// B2B entry above.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - MTML", KeyValue = "GLAS00000017")]
        IssueRFQMTML,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - Traditional", KeyValue = "GLAS00000018")]
        IssueRFQTraditional,

        /// <summary>
        /// The ShipServ entry is integer 14 with key "GLAS00000019". The five RFQ entries from B2B
        /// to Default form one consecutive run in both integer and key.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - ShipServ", KeyValue = "GLAS00000019")]
        IssueRFQShipServ,

        /// <summary>
        /// IssueRFQDefault is integer 15 with key "GLAS00000020". The other RFQ variants, WEBAPI
        /// and MARKET PLACE, appear further down rather than in this block.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - Default", KeyValue = "GLAS00000020")]
        IssueRFQDefault,

        /// <summary>
        /// Timesheet Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Timesheet Email Template", KeyValue = "GLAS00000021")]
        PayrollTimesheetEmailTemplate,

        /// <summary>
        /// Issue Purchase Order Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue Purchase Order", KeyValue = "GLAS00000022")]
        IssuePurchaseOrderEmailTemplate,

		/// <summary>
        /// Issue Freight Order Email Template
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue Freight Order", KeyValue = "GLAS00000023")]
        IssueFreightOrderEmailTemplate,

        /// <summary>
        /// IssueRfqWebApi is integer 19 with key "GLAS00000024". Its Name follows the "Issue RFQ -
        /// ..." pattern of the block above, even though it is declared after the freight-order
        /// template.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - WEBAPI", KeyValue = "GLAS00000024")]
        IssueRfqWebApi,

        /// <summary>
        /// EntityIssueRFQ (20, key "GLAS00000025") begins three entity templates whose keys
        /// continue directly from IssueRfqWebApi.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Entity Issue RFQ", KeyValue = "GLAS00000025")]
        EntityIssueRFQ,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Entity Create Memo", KeyValue = "GLAS00000026")]
        EntityCreateMemo,
        
        /// <summary>
        /// EntityIssuePurchaseOrder is integer 22 with key "GLAS00000027". It is separate from
        /// IssuePurchaseOrderEmailTemplate (17, key "GLAS00000022").
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Entity Issue Purchase Order", KeyValue = "GLAS00000027")]
        EntityIssuePurchaseOrder,

        /// <summary>
        /// This email template used for cancellation of a recruitment approval if first attempt of approval was rejected by Recruitment-In Charge
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Recruitment Cancel For Auto Approved", KeyValue = "GLAS00000028")]
        CrewRecruitmentCancelForAutoApproved,

        /// <summary>
        /// CrewRecruitmentCompleted is integer 24 with key "GLAS00000029". The three
        /// crew-recruitment templates have consecutive keys 28 to 30.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Recruitment Completed", KeyValue = "GLAS00000029")]
        CrewRecruitmentCompleted,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Recruitment Cancelled", KeyValue = "GLAS00000030")]
        CrewRecruitmentCancelled,

        /// <summary>
        /// SaveCrewRequirement (26) and SaveCrewPoolDetail (27) keep the integer-to-key offset of
        /// 5, with keys "GLAS00000031" and "GLAS00000032".
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Save Crew Requirement", KeyValue = "GLAS00000031")]
        SaveCrewRequirement,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Save Crew Pool Detail", KeyValue = "GLAS00000032")]
        SaveCrewPoolDetail,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Process Crew Change Onboard", KeyValue = "GLAS00000033")]
        ProcessCrewChangeOnboard,

        /// <summary>
        /// The two return-of-goods templates are integers 29 and 30 with keys "GLAS00000034" and
        /// "GLAS00000035".
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Contacted supplier for Return of goods", KeyValue = "GLAS00000034")]
        ContactedSupplierForReturnOfGoods,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Return of Goods Landing form", KeyValue = "GLAS00000035")]
        ReturnOfGoodsLandingForm,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew Letter of Guarantee Template", KeyValue = "GLAS00000036")]
        CrewLetterOfGuaranteeTemplate,

        /// <summary>
        /// IssueRfqMarketPlace is integer 32 with key "GLAS00000037". It is the last entry whose
        /// key is its integer plus 5.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Issue RFQ - MARKET PLACE", KeyValue = "GLAS00000037")]
        IssueRfqMarketPlace,

        /// <summary>
        /// Payroll_MonthlyCoverPageReport is integer 33, but its key jumps to "GLAS00000043". From
        /// here on, the offset between integer and key is 10 rather than 5.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Payroll - Monthly Cover Page Report", KeyValue = "GLAS00000043")]
        Payroll_MonthlyCoverPageReport,


        /// <summary>
        /// BankFileEmailTemplate is integer 34 with key "GLAS00000044". Unlike most entries, its
        /// Name repeats the member name with no spaces.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "BankFileEmailTemplate", KeyValue = "GLAS00000044")]
        BankFileEmailTemplate,

        /// <summary>
        /// The four overdue fund-request reminders are integers 35 to 38 with consecutive keys
        /// "GLAS00000045" to "GLAS00000048", in the order first, second, third, final.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "First reminder overdue fund request", KeyValue = "GLAS00000045")]
        FirstReminderOverdueFundRequest,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Second reminder overdue fund request", KeyValue = "GLAS00000046")]
        SecondReminderOverdueFundRequest,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Third reminder overdue fund request", KeyValue = "GLAS00000047")]
        ThirdReminderOverdueFundRequest,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Final reminder overdue fund request", KeyValue = "GLAS00000048")]
        FinalReminderOverdueFundRequest,

        /// <summary>
        /// CrewPayslipEmailTemplate is integer 39, and its key jumps to "GLAS00000051". It is a
        /// separate member from PayrollCrewPayslipEmailTemplate (4, key "GLAS00000005").
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Crew - Payslip Email Template", KeyValue = "GLAS00000051")]
        CrewPayslipEmailTemplate,

        /// <summary>
        /// QuoteUnsuccessfulEmailTemplate is integer 40 with key "GLAS00000054". The three
        /// following entries take keys 55 to 57 as integers 41 to 43.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Quote unsuccessful email template", KeyValue = "GLAS00000054")]
        QuoteUnsuccessfulEmailTemplate,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Attach to email", KeyValue = "GLAS00000055")]
        AttachToEmail,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Sales Quote Send Email", KeyValue = "GLAS00000056")]
        SalesQuoteSendEmail,
        
        /// <summary>
        /// SalesQuoteOrderAcknowledgement is the last implicit member, at 43. A new implicit member
        /// inserted anywhere above would push it to 44, the same value as
        /// SendOrderAcknowledgementEmail, and the two would become aliases.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Sales Quote Order Acknowledgement", KeyValue = "GLAS00000057")]
        SalesQuoteOrderAcknowledgement,
        /// <summary>
        /// SendOrderAcknowledgementEmail and the two members after it are explicit (44 to 46) and
        /// have no EnumValueData attribute, so they have no Name or KeyValue. They are distinct
        /// from SalesQuoteOrderAcknowledgement and SalesQuoteSendEmail.
        /// </summary>
        SendOrderAcknowledgementEmail = 44,
        SendQuoteEmail = 45,
        /// <summary>
        /// TemplateForSIORequestQueueJob ends the enum at 46.
        /// </summary>
        TemplateForSIORequestQueueJob = 46,
    }

    /// <summary>
    /// MasterTable Mapping Module
    /// </summary>
    public enum MasterTableMappingModule
    {
        /// <summary>
        /// BUDGET is 0, and its Name and KeyValue are both "BUDGET".
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "BUDGET", KeyValue = "BUDGET")]
        BUDGET,
        /// <summary>
        /// Default is the value 1 and has no attribute. The language default of a
        /// MasterTableMappingModule is 0, which is BUDGET, not this member.
        /// </summary>
        Default = 1,
    }

    /// <summary>
    /// Invoice PO Account Types
    /// </summary>
    public enum InvoicePOAccountType
    {
        /// <summary>
        /// The KeyValue letters do not follow the member names: Goods is "M" and Tax below is "V".
        /// Code that turns a stored key into this enum has to compare against the attribute, not
        /// the first letter of the name.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Goods", KeyValue = "M")]
        Goods,

        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Freight", KeyValue = "F")]
        Freight,

        /// <summary>
        /// Tax is integer 2 with key "V", and Freight above is integer 1 with key "F". Only Freight
        /// and Packaging have a key that matches their first letter.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Tax", KeyValue = "V")]
        Tax,
        
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Packaging", KeyValue = "P")]
        Packaging,
        /// <summary>
        /// Amount and the members below it are explicit (4 to 8), continuing after Packaging at 3,
        /// and have no EnumValueData attribute.
        /// </summary>
        Amount = 4,
        Delivery = 5,
        /// <summary>
        /// None is 6, not 0. An uninitialised InvoicePOAccountType is Goods.
        /// </summary>
        None = 6,
        Order = 7,
        PurchaseOrder = 8,
    }        
    
    /// <summary>
    /// ModuleEnum's first fourteen members are implicit, from Purchasing at 0 to PlannedMaintenance
    /// at 13. Their KeyValues are not in integer order, so the integer tells nothing about the key.
    /// </summary>
    public enum ModuleEnum
    {
        /// <summary>
        /// Purchasing is 0 with key "GLAS00000014", while Invoicing next is 1 with key
        /// "GLAS00000006". The keys here are not sequential.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Purchasing", KeyValue = "GLAS00000014")]
        Purchasing,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Invoicing", KeyValue = "GLAS00000006")]
        Invoicing,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "JobSafetyAnalysis", KeyValue = "GLAS00000086")]
        JobSafetyAnalysis,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "WeeklyMinutes", KeyValue = "GLAS00000121")]
        WeeklyMinutes,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "EnvironmentalManagement", KeyValue = "GLAS00000060")]
        EnvironmentalManagement,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "ManagementOfChange", KeyValue = "GLAS00000079")]
        ManagementOfChange,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "HazOcc", KeyValue = "GLAS00000017")]
        HazOcc,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Voyage Reporting", KeyValue = "GLAS00000021")]
        VoyageReporting,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "SalesInvoicing", KeyValue = "GLAS00000072")]
        SalesInvoicing,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Ledger", KeyValue = "GLAS00000008")]
        Ledger,
        /// <summary>
        /// OfficeMOC's key uses the "MRMA" prefix instead of "GLAS". Code that checks keys by
        /// prefix must allow both.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "OfficeMOC", KeyValue = "MRMA00000005")]
        OfficeMOC,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Seemp", KeyValue = "GLAS00000060")]
        Seemp,
        /// <summary>
        /// OfficeHazOcc (12) is the other "MRMA" key, "MRMA00000007". It is separate from HazOcc
        /// (6, key "GLAS00000017").
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "OfficeHazOcc", KeyValue = "MRMA00000007")]
        OfficeHazOcc,
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "PlannedMaintenance", KeyValue = "GLAS00000019")]
        PlannedMaintenance,
        /// <summary>
        /// Account and the following explicit members (14 to 21) carry no attribute. Several names
        /// here, such as Account, Accounting and Accounts, or SalesInvoice and Sales_Invoicing, are
        /// distinct values rather than aliases of each other or of SalesInvoicing (8).
        /// </summary>
        Account = 14,
        Accounting = 15,
        Accounts = 16,
        Financial = 17,
        LDG = 18,
        SS_Purchasing = 19,
        SalesInvoice = 20,
        Sales_Invoicing = 21,
        /// <summary>
        /// Sales has no explicit number, so it takes 22, one more than Sales_Invoicing.
        /// </summary>
        Sales
    }    
    
    /// <summary>
    /// Event Log Entity Orders Association
    /// </summary>
    public enum EntityOrderAuditLogEventType
    {
        /// <summary>
        /// Miscellaneous
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Miscellaneous", KeyValue = "GLAS00000001")]
        Miscellaneous,

        /// <summary>
        /// ChangeStatusCode
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Change Status Code", KeyValue = "GLAS00000002")]
        ChangeStatusCode,

        /// <summary>
        /// OrderCancelled
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Cancelled", KeyValue = "GLAS00000003")]
        OrderCancelled,

        /// <summary>
        /// ConvertedToEnquiryStage
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Converted to Enquiry Stage", KeyValue = "GLAS00000004")]
        ConvertedToEnquiryStage,


        /// <summary>
        /// OrderTitleChanged
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Title Changed", KeyValue = "GLAS00000005")]
        OrderTitleChanged,

        /// <summary>
        /// ChangedAccountCode
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Account Code", KeyValue = "GLAS00000006")]
        ChangedAccountCode,

        /// <summary>
        /// OrderNoteChanged
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Note Changed", KeyValue = "GLAS00000007")]
        OrderNoteChanged,

        /// <summary>
        /// DeliveryDateChanged
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Delivery Date Changed", KeyValue = "GLAS00000008")]
        DeliveryDateChanged,

        /// <summary>
        /// ChangedOrderType
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Order Type", KeyValue = "GLAS00000009")]
        ChangedOrderType,

        /// <summary>
        /// ChangedPriority
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Priority", KeyValue = "GLAS00000010")]
        ChangedPriority,

        /// <summary>
        /// AddTechnicalDocument
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Add Technical Document", KeyValue = "GLAS00000011")]
        AddTechnicalDocument,

        /// <summary>
        /// EditTechnicalDocument
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Edit Technical Document", KeyValue = "GLAS00000012")]
        EditTechnicalDocument,

        /// <summary>
        /// DeleteTechnicalDocument
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Delete Technical Document", KeyValue = "GLAS00000013")]
        DeleteTechnicalDocument,

        /// <summary>
        /// RequisitionEntered
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Requisition Entered", KeyValue = "GLAS00000014")]
        RequisitionEntered,


        /// <summary>
        /// Supplier Attached
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Attached", KeyValue = "GLAS00000015")]
        SupplierAttached,


        /// <summary>
        /// Supplier Detached
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Detached", KeyValue = "GLAS00000016")]
        SupplierDetached,

        /// <summary>
        /// Supplier Currency Changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Currency Changed", KeyValue = "GLAS00000020")]
        SupplierCurrencyChanged,

        /// <summary>
        /// Supplier Marked as Preferred
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Marked as Preferred", KeyValue = "GLAS00000017")]
        SupplierMarkedAsPreferred,

        /// <summary>
        /// Supplier Unmarked as Preferred
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Unmarked as Preferred", KeyValue = "GLAS00000018")]
        SupplierUnmarkedAsPreferred,

        /// <summary>
        /// Quote Updated
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Quote Updated", KeyValue = "GLAS00000019")]
        QuoteUpdated,

        /// <summary>
        /// Quote Entered
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Quote Entered", KeyValue = "GLAS00000021")]
        QuoteEntered,


        /// <summary>
        /// Order Line Quantity Changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Line Quantity Changed", KeyValue = "GLAS00000022")]
        OrderLineQuantityChanged,

        /// <summary>
        /// Order Lines Added
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Line(s) Added", KeyValue = "GLAS00000023")]
        OrderLinesAdded,

        /// <summary>
        /// Quote Declined
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Quote Declined", KeyValue = "GLAS00000024")]
        QuoteDeclined,

        /// <summary>
        /// Converted To Authorised
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Converted to Approved", KeyValue = "GLAS00000025")]
        ConvertedToAuthorised,

        /// <summary>
        /// Create Memo
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Create Memo", KeyValue = "GLAS00000026")]
        CreateMemo,

        /// <summary>
        /// PurchaseOrderIssued
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Purchase Order Issued", KeyValue = "GLAS00000027")]
        PurchaseOrderIssued,

        /// <summary>
        /// Goods Received Confirmation
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Goods Received Confirmation", KeyValue = "GLAS00000028")]
        GoodsReceivedConfirmation,

        /// <summary>
        /// Order Accruals Changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Order Accrual", KeyValue = "GLAS00000029")]
        ChangedOrderAccrual,

        /// <summary>
        /// Order currency changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Order Currency", KeyValue = "GLAS00000030")]
        ChangeOrderCurrency,

        /// <summary>
        /// Order supplier changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Supplier Changed", KeyValue = "GLAS00000031")]
        SupplierChanged,

        /// <summary>
        /// Order currency amount changed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Order Currency (Amount)", KeyValue = "GLAS00000032")]
        ChangeOrderCurrencyAmountChanged,

        /// <summary>
        /// InvoiceCreated
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Invoice Created", KeyValue = "GLAS00000033")]
        InvoiceCreated,

        /// <summary>
        /// InvoiceDeleted
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Invoice Deleted", KeyValue = "GLAS00000034")]
        InvoiceDeleted,

        /// <summary>
        /// ChangedInvoice
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Invoice", KeyValue = "GLAS00000035")]
        ChangedInvoice,

        /// <summary>
        /// ChangedCreditNote
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Credit Note", KeyValue = "GLAS00000036")]
        ChangedCreditNote,

        /// <summary>
        /// ChangedInvoiceStatus
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Changed Invoice Status", KeyValue = "GLAS00000037")]
        ChangedInvoiceStatus,

        /// <summary>
        /// InvoiceAuthorised
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Invoice Authorised", KeyValue = "GLAS00000038")]
        InvoiceAuthorised,

        /// <summary>
        /// ProcessComparatorInvoice
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Process Comparator Invoice", KeyValue = "GLAS00000039")]
        ProcessComparatorInvoice,

        /// <summary>
        /// ProcessComparatorCreditNote
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Process Comparator Credit Note", KeyValue = "GLAS00000040")]
        ProcessComparatorCreditNote,

        /// <summary>
        /// ReceiptOfOrderConfirmation
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Receipt Of Order Confirmation", KeyValue = "GLAS00000041")]
        ReceiptOfOrderConfirmation,        
        
        /// <summary>
        /// OrderClosed
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Order Closed", KeyValue = "GLAS00000042")]
        OrderClosed,

        /// <summary>
        /// RollbackOrder is integer 42 with key "GLAS00000043". The keys in this enum run one ahead
        /// of the integers from QuoteEntered (20, key "GLAS00000021") on, because
        /// SupplierCurrencyChanged is declared with key 20 before keys 17 to 19.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Rollback Order", KeyValue = "GLAS00000043")]
        RollbackOrder,

        /// <summary>
        /// RollbackReceipt is integer 43 with key "GLAS00000044". Adding a member above it changes
        /// its integer but not its key.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Rollback Receipt", KeyValue = "GLAS00000044")]
        RollbackReceipt,

        /// <summary>
        /// MatchInvoice is the last member, at 44, with key "GLAS00000045". A new event appended
        /// after it would take integer 45.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Match Invoice", KeyValue = "GLAS00000045")]
        MatchInvoice,
    }

    /// <summary>
    /// NotificationAlertActionType has two members: Default at 0 and OpenOrder at 1. An
    /// uninitialised value is Default.
    /// </summary>
    public enum NotificationAlertActionType
    {
        /// <summary>
        /// Default's attribute sets KeyValue to null, so code that reads this key gets null rather
        /// than a string and has to handle that before using it.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "", KeyValue = null)]
        Default,

        /// <summary>
        /// OpenOrder's Name and KeyValue are both given explicitly. The KeyValue is "OpenOrder",
        /// the member name written without a space.
        /// </summary>
        [DataServices.Shared.DataAttributes.EnumValueData(Name = "Open Order", KeyValue = "OpenOrder")]
        OpenOrder
    }
}
