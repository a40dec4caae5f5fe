/*
 * Holds a fixed catalogue of ledger action rights as public string constants in GUID text form,
 * with no methods and no state. Callers read a constant by name, for example
 * RoleRightsBasedAction.CreateEntityJournal, and use its string value. The members are const, so
 * the C# compiler copies each value into every assembly that uses it. A changed value therefore
 * reaches those assemblies only after they are rebuilt.
 */
namespace EvraTo.Framework.Ledger
{
	/// <summary>
	/// Constants are implicitly static, so each member is reached through the type name and no
	/// instance of the class is needed.
	/// </summary>
	public class RoleRightsBasedAction
	{
		/// <summary>
		/// The values are strings, not Guid, so == compares them ordinally and case-sensitively.
		/// Guid.Parse(SendMemoEntityPurchaseLedger).ToString() returns the lowercase
		/// "2915e8e3-b2b9-402d-b2ee-ba98fb1c778f", which does not equal this uppercase constant.
		/// Code that round-trips a value through Guid must compare Guid values or use a
		/// case-insensitive string comparison.
		/// </summary>
		public const string SendMemoEntityPurchaseLedger = "2915E8E3-B2B9-402D-B2EE-BA98FB1C778F";
		public const string SendMemoVesselPurchaseLedger = "CF000F7A-BAA9-4E4E-9B64-65E2FD69A04C";
		public const string SendMemoSalesLedger = "CBC7ACFB-5E32-4E95-819B-072958065923";

		/// <summary>
		/// A const string can be an attribute argument or a switch case label, which a static
		/// readonly field cannot. Turning these members into readonly fields would break any such
		/// use.
		/// </summary>
		public const string VesselAccountPayableCreateMemo = "30359BA7-EB99-49E3-B0CD-8578BF955B13";
        public const string EntityPLReportExport = "A59CF462-D19D-4023-9F5E-7345597C67B2";
        public const string EntitySLReportExport = "A5C277E8-BE4C-41E7-94D1-E7011F0F5368";

        /// <summary>
        /// ViewVesselDraftVoucher and ViewEntityDraftVoucher hold different strings, so a
        /// comparison against the vessel value never matches the entity one, and the reverse.
        /// </summary>
        public const string ViewVesselDraftVoucher = "0497834A-1855-45F2-B84E-91D6260F29D5";

		/// <summary>
		/// The plain journal right and its alternative-rates variant are separate values with
		/// nothing linking them. Each must be granted or checked on its own.
		/// </summary>
		public const string CreateVesselJournal = "44A4C70B-6D3A-48D6-9E8E-87EA5079C098";
		public const string VesselJournalAlternativeRates = "56A50D95-94DE-4D67-8EA6-9DBE7D2B0FC9";

		/// <summary>
		/// The reversal journal has its own create, alternative-rates and flexible-date values
		/// instead of reusing the plain journal ones, so a check against CreateVesselJournal never
		/// matches a reversal right.
		/// </summary>
		public const string CreateVesselReversalJournal = "A5CFBBDE-E15B-48D0-8120-41ECC0FA97E3";
		public const string VesselReversalJournalAlternativeRates = "FBE9604C-414B-49AD-9E89-3E1F2BB40235";
		public const string EditFunctionalAmountInEntityJournal = "6F473689-020C-4B71-9928-B9A881CF6833";
		public const string CreateVesselReversalJournalFlexibleDate = "D5ECEFF9-2837-40D2-BA9B-40BAAB019FC1";

		/// <summary>
		/// Viewing, editing and approving or rejecting pending vouchers are three separate values,
		/// so holding the view right alone matches neither edit nor approval.
		/// </summary>
		public const string ViewVesselPendingApproval = "EDA539C9-BBF0-4BD3-AAF6-DBA01C3A7504";
		public const string EditVesselPendingApproval = "23F5F7D8-E731-435D-B242-38739D5284A1";
		public const string VesselApproveRejectVouchers = "6A47664A-36E3-4150-B39E-E6502954637B";

		/// <summary>
		/// Rejected-voucher view and edit are kept apart from the pending-approval values above, so
		/// rights for the two voucher states are checked independently.
		/// </summary>
		public const string ViewVesselRejectedVoucher = "4D0C2F53-7874-4DC3-90C0-486BD77B23F9";
		public const string EditVesselRejectedVoucher = "5257574E-8048-42E1-ADC5-1D77DA5F4230";

		public const string CreateEditVesselDraftVoucher = "706D5451-F79F-41F4-8CD5-C111A60BC505";

        public const string RunVesselGeneralLedgerReports = "DA518BC3-8B8D-4DC4-886E-55778506F448";

        /// <summary>
        /// Vessel general-ledger actions here number seven, from undo through line-text editing.
        /// The entity set repeats all seven. The Consolidated set repeats them without line-text
        /// editing.
        /// </summary>
        public const string UndoVesselGeneralLedger = "DC845AC0-EA74-4BED-B774-C18CFC36C118";
		public const string EditVesselGeneralLedger = "9057FC7E-73C7-432A-AB57-593DCA6AEE85";
		public const string CopyVesselGeneralLedger = "52F94869-DBF1-4F24-A950-49EB1C788878";
		public const string SearchVesselGeneralLedger = "4AF771AB-2894-4693-83A0-649ADD11F181";
		public const string CloseVesselGeneralLedgerMatchingItems = "C8B1E637-6AFA-40B1-8273-9F00270F96D6";
		public const string CloseOpenVesselSingleRowTransaction = "17676564-A7FB-4DD1-A295-0935EEF66B34";
		public const string EditVesselGeneralLedgerLineTextInfo = "EB73BA2D-5CCC-416F-BFAF-28FB237AED87";

		/// <summary>
		/// The Excel upload right is a value of its own, separate from CreateVesselJournal, so
		/// holding one does not match the other.
		/// </summary>
		public const string UploadVesselJournalsUsingExcel = "B3FD1D86-6126-44CC-AA0F-D4D553E6033A";

        public const string VesselAgentsLedgerEnquiryScreen_CreateMemo = "428723DC-7B57-4ACE-87A0-D1B379CD693C";

        public const string PLAllOfficesExport = "FC710C32-554A-48F0-B42C-C0EBC0950AA8";

        public const string ALAllOfficesExport = "DA6D8536-43D8-4619-B55C-626C433A6448";

        public const string AddAditionalDocument = "A336B34E-41F4-4DF1-BB7E-33C74CEC2333";

        public const string CLAllOfficesExport = "DF5979CA-3E70-403B-999C-44AB4E5FF39B";

        public const string CLAddAditionalDocument = "57FAD8E3-9322-4059-AD4D-A76FB86E4AB6";

        public const string VesselRollbackPrepayment = "2869BFCA-4FFE-4F3C-ABF6-90515654F3EF";

        public const string VesselUploadPrepaymentDocument = "4C14B4AC-0D5C-4191-9932-E15CF518762E";

        /// <summary>
        /// The previous-year journal and reversal rights are separate from CreateEntityJournal and
        /// CreateEntityReversalJournal, so a current-period right does not match a previous-year
        /// action.
        /// </summary>
        public const string CreateEntityPreviousYearJournal = "2259A4E7-627B-45F3-B17E-E2C1C9E35A71";
        public const string CreateEntityPreviousYearReversalJournal = "662FCEF7-7716-48E2-A33E-0FAFF1D5675C";
        public const string ViewEntityDraftVoucher = "3D1289CA-C724-44FA-86A0-86A33BCF6E7E";

        /// <summary>
        /// The entity journal has a recharge-and-recovery variant, which the vessel journal group
        /// above lacks. Code testing for it needs the entity constant.
        /// </summary>
        public const string CreateEntityJournal = "4819B8B8-9991-4C52-920E-826E3071D4E2";
        public const string EntityJournalRechargeAndRecovery = "1C472767-12FA-4B96-B410-5CBAD604F68A";
        public const string EntityJournalAlternativeRates = "8D5C33AC-47DD-4137-AE68-840B7B3795F2";

        public const string CreateEntityReversalJournal = "7C7AFABC-E352-4173-A18B-C95D882F4628";
        public const string EntityReversalJournalAlternativeRates = "8C4C28FA-3105-44E1-98EE-FB36ECD58452";
        public const string CreateEntityReversalJournalFlexibleDate = "49A64FA6-BAED-478D-BD6F-CD99A956FA62";

        /// <summary>
        /// This entity approval trio mirrors the vessel trio but uses different values, so
        /// comparisons never cross between the two.
        /// </summary>
        public const string ViewEntityPendingApproval = "8005E2F1-BE52-45F4-8DE9-C250E1A0F93A";
        public const string EditEntityPendingApproval = "A2BB893F-6266-4954-8828-46E5C2D20F9C";
        public const string EntityApproveRejectVouchers = "E738B5A1-9149-40B1-A0C8-7724F344B8D2";

        public const string ViewEntityRejectedVoucher = "152F4C15-0651-4551-859A-4365F65FB3D3";
        public const string EditEntityRejectedVoucher = "7EDCE31B-0A7A-4970-861D-BE9FE29310C3";

        public const string CreateEditEntityDraftVoucher = "E0F34654-80BF-433C-80BF-20F50BD2A06E";

        public const string RunEntityGeneralLedgerReports = "1ADFB959-B748-4014-ABAA-760A5A4B14E1";

        public const string UndoEntityGeneralLedger = "611737A8-3915-4832-BC76-E029A19E0AB6";
        public const string EditEntityGeneralLedger = "AD2CAFD8-E8D4-4871-936E-81D80D5FB5B5";
        public const string CopyEntityGeneralLedger = "247F6B91-E9A6-47E0-96A2-83F3031893BF";
        public const string SearchEntityGeneralLedger = "E051DB01-3797-4633-A414-A234952CF01B";
        public const string CloseEntityGeneralLedgerMatchingItems = "C42F8997-4382-4C29-815E-397CD89652E5";
        public const string CloseOpenEntitySingleRowTransaction = "8E1A3E63-1482-4810-8338-BE36C226C656";
        public const string EditEntityGeneralLedgerLineTextInfo = "8808013E-4769-44D7-97EF-4A1F61015E8C";

        /// <summary>
        /// Journals, bank vouchers and reversing journals each have their own upload value.
        /// UploadEntityJournalsWithRecoveryUsingExcel, further down, is another distinct value.
        /// </summary>
        public const string UploadEntityJournalsUsingExcel = "9D9B857B-75AF-4D2E-9A7D-68A0B2066444";
        public const string UploadEntityBankVoucherUsingExcel = "726E819D-4967-4100-B246-7DE263C9E21F";
        public const string UploadEntityReversingJournalsUsingExcel = "5F8248B3-BBB3-46E9-9E1C-BB58DC57B1B4";

        public const string StatementGroupMaintainer = "9C9162EB-2252-45BE-A744-F9016038C149";

        public const string EditEntityGeneralLedgerAuxiliaryInfo = "2A42B163-7DD2-4452-9C79-0B4D4E77D3C3";

        /// <summary>
        /// Bank voucher creation has a value separate from UploadEntityBankVoucherUsingExcel, so
        /// create and upload rights are checked independently.
        /// </summary>
        public const string CreateBankVoucher = "1E4927F0-7CE4-4175-BCE1-A9778AED4C3A";

        /// <summary>
        /// Prepayment view and process rights come in entity and vessel pairs. The vessel members
        /// carry Vessel in the name and hold values different from the entity ones.
        /// </summary>
        public const string ViewPrepayments = "FE292FD3-EC3B-44E5-991B-A29E261AF3BC";

        public const string ViewVesselPrepayments = "C75E0CAD-63BA-4D2B-BAF3-98A66A9E2196";

        public const string ProcessPrepayments = "C52D1257-5DA3-4E6A-B63E-66A99D622A13";

        public const string ProcessVesselPrepayments = "6F268616-02EC-46A4-99A5-2569C0BE684F";

        public const string UpdatePromisedPaymentDate = "F885AE77-87A7-4E5E-8899-A1DC1FF1796D";

        public const string CreateFundRequestJournal = "D4F56AA2-C034-4DE5-A011-39C081DB97B2";

        public const string CreateEntityRecurringJournals = "1D49B3DD-55B0-426B-8C86-695A8FF96F6F";

        public const string PostToAPS = "4053045D-7843-4A15-9B6F-F2F5248E6623";

        public const string AddRemoveEntityTransactionAux = "A7C4D10F-2FAA-487C-9712-A3709DD03F18";

        public const string CreateInterVesselJournal = "CDDBBC81-4625-4BA8-8A6B-C725AFEF2328";

        public const string PreviewAPSJournalVoucher = "8CA8DD38-2675-42F4-BEF2-4670EC4C440A";

        public const string EntityRollbackPrepayment = "54F6952C-476B-48D8-9EBF-F046C2CDF943";

        public const string EntityUploadPrepaymentDocument = "F3722E32-3605-45ED-952A-594245087D6C";

		/// <summary>
		/// Each Consolidated member holds a value different from its unsuffixed counterpart. For
		/// example, ViewVesselDraftVoucherConsolidated is not equal to ViewVesselDraftVoucher.
		/// </summary>
		public const string CreateInterVesselJournalConsolidated = "71C7D412-3D6E-4D97-BFEA-810D6B282478";
		public const string ViewVesselDraftVoucherConsolidated = "7B45D5A8-919D-45C4-AD08-867222E81320";
		public const string CreateVesselJournalConsolidated = "F2132B16-F0BA-4BE4-BD84-39F208BE67B0";
		public const string CreateVesselReversalJournalConsolidated = "D3710075-AAA7-44E5-A9D6-90E72076D3D1";
		public const string ViewVesselPendingApprovalConsolidated = "76D30795-A635-4B9B-A8E4-AA9582DBB7F8";
		public const string EditVesselPendingApprovalConsolidated = "57F05BB7-D9B8-4300-9833-C918C7046211";
		public const string VesselApproveRejectVouchersConsolidated = "78C7D0F9-DCE4-4794-9FC6-2FDD9F23D1F9";
		public const string ViewVesselRejectedVoucherConsolidated = "8DB458C6-B01B-44E3-891A-755F2F5EA798";
		public const string EditVesselRejectedVoucherConsolidated = "3A8996C3-E000-484E-B8BB-9EB3187A8284";
		public const string CreateEditVesselDraftVoucherConsolidated = "76DA4AF0-C33D-4075-B1B5-308214BFD26D";
		/// <summary>
		/// These members omit the space before "=", which C# ignores. The values are constants like
		/// the rest.
		/// </summary>
		public const string UndoVesselGeneralLedgerConsolidated= "7819BFFE-A055-4683-B15B-F62BB06A21BC";
		public const string EditVesselGeneralLedgerConsolidated= "8A33455C-2270-4BCB-882A-3249771584B9";
		public const string CopyVesselGeneralLedgerConsolidated= "3B632E9F-0E74-4C57-A677-7A606054483F";
		public const string SearchVesselGeneralLedgerConsolidated= "399CE629-EE48-4697-9645-3C2F49241DC4";
		public const string CloseVesselGeneralLedgerMatchingItemsConsolidated= "4C0CEAEE-555E-40F3-8AB7-E44B14D543DB";
		public const string CloseOpenVesselSingleRowTransactionConsolidated= "4A1AA95F-FE08-4DE7-9760-53B331360EDD";
		public const string EntityAllowControlAccountsInAccountLookup = "1587BA90-38A1-48A4-ABA2-EC607D3BD003";

		/// <summary>
		/// The member name is spelled as it stands. Callers must use exactly this identifier, or
		/// their source will not compile.
		/// </summary>
		public const string AddAditionalDocumentConsolidated = "5DECEE6D-BE88-4EB7-B691-CC138FDAB19C";
        public const string SendMemoVesselPurchaseLedgerConsolidated = "CACC30FD-D84A-4D22-AAE1-01C89862811F";
        public const string UpdatePromisedPaymentDateConsolidated= "001333BD-05A5-476F-96ED-B46BB7348FBA";
        public const string CreateInterCompanyJournalConsolidated = "BD549579-DF69-44CB-8477-BF7465956C3B";

        //Prepayment
        public const string ConsolidatedViewPrepayments = "D31A45D9-AA3A-4A6D-86D2-8C39CCC48438";
        /// <summary>
        /// The Consolidated prepayment view and process values differ from ViewPrepayments and
        /// ProcessPrepayments.
        /// </summary>
        public const string ConsolidatedProcessPrepayments = "FDC95651-4F95-4B93-ACAE-CE7AD393B2F5";

        //Accounts Master
        public const string EntityAllowRetEarningsInAccountLookup = "844EF946-B5AF-4E6F-835A-74704F38C778";


        //InterCompany Reversal
        public const string CreateIntercoReversingJournalConsolidated = "0B70B68D-D069-4EC7-913B-65DF1CF80CDA";

        /// <summary>
        /// Intercompany Excel upload has its own value, distinct from the vessel and entity upload
        /// rights.
        /// </summary>
        public const string UploadInterCompanyJournalsUsingExcel = "E7D9E277-DDFF-415F-968C-536A9D3E950F";

        public const string CustomerStatementConsolidated = "16304FC2-670D-48DA-BAE8-E814D64A802A";

        public const string ConsolidatedRollbackPrepayments = "A49C7D95-9C0B-44FB-90C2-3FBDD2729818";

        public const string ConsolidatedUploadPrepaymentDoc = "1F1DD9CA-51BD-491D-92AF-C8C35BEBB4F0";

        public const string UploadEntityJournalsWithRecoveryUsingExcel = "B5CA2529-2120-420C-82B1-601427512F8F";

        /// <summary>
        /// A new right is added as another const with fresh GUID text. Compiled callers carry the
        /// string value, not the member name, so a rename breaks only source that uses the old
        /// name, while a value change needs those callers rebuilt.
        /// </summary>
        public const string BotTemplateUploadStatusForLedger = "FC89D179-E254-47DB-81F0-BF7C8BFCBFC3";
    }
}
