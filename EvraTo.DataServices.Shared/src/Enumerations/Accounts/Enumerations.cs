/*
 * Declares the accounts enumerations for vessel types, invoice header and detail attributes, sales
 * invoice statuses, status view categories and tag relation multiplicities. EnumValueData and
 * EnumValueDataAttribute are the same attribute, since C# lets the Attribute suffix be dropped.
 * Members marked with it carry a Name and, in some enums, a KeyValue; unmarked members carry
 * neither. SalesInvoiceStatus is tied to TemporaryInvoiceHeaderAttribute through inclusion and
 * exclusion arrays that name header attribute members. In every enum here the explicit numbers
 * pick up where the implicit ones stop, so values run from zero without gaps.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	/// <summary>
	/// Only Cargo, Leisure and OffShore (0 to 2) carry a Name and a one-letter KeyValue, C, L or O;
	/// the members from 3 to 8 have no EnumValueData.
	/// </summary>
	public enum VesselTypeAttribute
	{
		[EnumValueDataAttribute(Name = "Cargo", KeyValue = "C")]
		Cargo,
		[EnumValueDataAttribute(Name = "Leisure", KeyValue = "L")]
		Leisure,
		[EnumValueDataAttribute(Name = "OffShore", KeyValue = "O")]
		OffShore,
		Break_Bulk_Vessels = 3,
		Dry_Bulk_Vessels = 4,
		Manager = 5,
		Owner = 6,
		ShipBroker = 7,
		Tankers = 8,
	};

	/// <summary>
	/// There is no Flags attribute, and values run from 0 to 95, so these are ordinals rather than
	/// bits: OR-ing MasterInvoice (1) with NeedApproval (2) gives 3, which is Approved, so two
	/// attributes cannot be packed into one value.
	/// </summary>
	public enum TemporaryInvoiceHeaderAttribute
	{
		Active,
		MasterInvoice,
		NeedApproval,
		Approved,
		Disapproved,
		Issued,
		CreateAPInvoice,
		IsCreditInvoice,
		ReversedByCreditNote,
		AccountingOnly,
		StagedInvoice,
		Void,
		EmailedInvoice,
		LacksAuxCodes,
		MultiPartInvoice,
		Locked,
		GroupInvNumGenerated,
		ShowLineItemDate,
		IndirectInvoice,
		ForceOwnerAddress,
		ShowZeroTtlLines,
		StripSupportingCovers,
		Goods,
		PartiallyReversedByCreditNote,
		HOBInv,
		SalesOrderInvoice,
		HideReference,
		/// <summary>
		/// HideReference is implicitly 26, so 27 continues the run; inserting a member among the
		/// implicit ones above would push HideReference to 27, the same value as
		/// ActualInvoiceNewRework.
		/// </summary>
		ActualInvoiceNewRework = 27,
		AddToAPFLG = 28,
		AllocationDone = 29,
		AuxMissing = 30,
		AwaitingApproval = 31,
		BankDetails = 32,
		CompanyMasterDetails = 33,
		CreateAP = 34,
		CreateAPFromSVUpdate = 35,
		Credit = 36,
		CreditField = 37,
		CreditInvoice = 38,
		CreditNote = 39,
		CreditNoteFlag = 40,
		CreditNoteReversalSubmited = 41,
		Draft = 42,
		Editable = 43,
		EnableAPForReprocessing = 44,
		Final = 45,
		/// <summary>
		/// ForceOwnersAddress (46) is a different value from ForceOwnerAddress (19), as
		/// ShowZeroTotalLines (85) is from ShowZeroTtlLines (20) and CreditInvoice (38) is from
		/// IsCreditInvoice (7).
		/// </summary>
		ForceOwnersAddress = 46,
		FromAxapta = 47,
		FromSalesOrder = 48,
		HasMaster = 49,
		HasMissingMandatoryXtraCodes = 50,
		HeadsOnBilling = 51,
		HideReferenceCreateAP = 52,
		Indirect = 53,
		InvoiceRejected = 54,
		Invoiced = 55,
		IsAttachedToAP = 56,
		IsAuxMissing = 57,
		IsCN = 58,
		IsCreateAPEnabled = 59,
		IsCreditNote = 60,
		IsCreditVoucher = 61,
		IsIssuedZonOffsetStartNumberingFresh = 62,
		IsManualReversedCreditNote = 63,
		LostMoney = 64,
		MEMO = 65,
		MultiPart = 66,
		NumberingAssigned = 67,
		PartialCreditNoteGiven = 68,
		Posted = 69,
		Printed = 70,
		ProcessBillingPlan = 71,
		ProvideApproval = 72,
		PublishToAPI = 73,
		ReceiptDone = 74,
		Rejected = 75,
		RemoveCoverInvoice = 76,
		Requested = 77,
		RequestedForApproval = 78,
		ReverseCreditNoteIncludedInExisting = 79,
		ReverseInvoice = 80,
		Reversed = 81,
		ReversedByRefund = 82,
		ReversedCreditNote = 83,
		ShowAccountDescription = 84,
		ShowZeroTotalLines = 85,
		StartNumberingFresh = 86,
		TotalAmountMismatch = 87,
		UsedForInvoicing = 88,
		UserInputAttribute = 89,
		VoucherNumberAssigned = 90,
		WithoutCharge = 91,
		OverrideRequest = 92,
		/// <summary>
		/// These three take the next implicit values after OverrideRequest: 93, 94 and 95.
		/// </summary>
		CUSTOMERAPPROVAL,
		FINAL_INV_CREATED,
		VSCAPPROVAL
	}

	/// <summary>
	/// Only the first seven members (0 to 6) carry a Name and a status definition, and every header
	/// attribute their arrays name lies between Active (0) and Void (11).
	/// </summary>
	public enum SalesInvoiceStatus
	{
		/// <summary>
		/// AwaitingApproval, Approved and Rejected each include Active plus one of NeedApproval,
		/// Approved and Disapproved. Each lists the other two among its exclusions, together with
		/// AccountingOnly, Issued, MasterInvoice and Void.
		/// </summary>
		[EnumValueDataAttribute(Name = "Awaiting Approval")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.NeedApproval
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.AccountingOnly,
				TemporaryInvoiceHeaderAttribute.Approved,
				TemporaryInvoiceHeaderAttribute.Disapproved,
				TemporaryInvoiceHeaderAttribute.Issued,
				TemporaryInvoiceHeaderAttribute.MasterInvoice,
				TemporaryInvoiceHeaderAttribute.Void
			})]
		AwaitingApproval,

		[EnumValueDataAttribute(Name = "Approved")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.Approved
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.AccountingOnly,
				TemporaryInvoiceHeaderAttribute.Disapproved,
				TemporaryInvoiceHeaderAttribute.Issued,
				TemporaryInvoiceHeaderAttribute.MasterInvoice,
				TemporaryInvoiceHeaderAttribute.NeedApproval,
				TemporaryInvoiceHeaderAttribute.Void
			})]
		Approved,

		/// <summary>
		/// Draft and DraftCreditNote share seven exclusions; Draft also excludes IsCreditInvoice
		/// and ReversedByCreditNote, while DraftCreditNote includes IsCreditInvoice and does not
		/// list ReversedByCreditNote.
		/// </summary>
		[EnumValueDataAttribute(Name = "Draft")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.AccountingOnly,
				TemporaryInvoiceHeaderAttribute.Approved,
				TemporaryInvoiceHeaderAttribute.Disapproved,
				TemporaryInvoiceHeaderAttribute.IsCreditInvoice,
				TemporaryInvoiceHeaderAttribute.Issued,
				TemporaryInvoiceHeaderAttribute.MasterInvoice,
				TemporaryInvoiceHeaderAttribute.NeedApproval,
				TemporaryInvoiceHeaderAttribute.ReversedByCreditNote,
				TemporaryInvoiceHeaderAttribute.Void
			})]
		Draft,

		[EnumValueDataAttribute(Name = "Draft Credit Note")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.IsCreditInvoice
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.AccountingOnly,
				TemporaryInvoiceHeaderAttribute.Approved,
				TemporaryInvoiceHeaderAttribute.Disapproved,
				TemporaryInvoiceHeaderAttribute.Issued,
				TemporaryInvoiceHeaderAttribute.MasterInvoice,
				TemporaryInvoiceHeaderAttribute.NeedApproval,
				TemporaryInvoiceHeaderAttribute.Void
			})]
		DraftCreditNote,

		/// <summary>
		/// Issued is the only definition whose inclusion list omits Active, and its sole exclusion
		/// is MasterInvoice.
		/// </summary>
		[EnumValueDataAttribute(Name = "Issued")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Issued
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.MasterInvoice
			})]
		Issued,

		/// <summary>
		/// Master sets no ExclusionAttributes, and every other definition lists MasterInvoice among
		/// its exclusions.
		/// </summary>
		[EnumValueDataAttribute(Name = "Master Invoice")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.MasterInvoice
			})]
		Master,
		
		[EnumValueDataAttribute(Name = "Rejected")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.Disapproved
			},
			ExclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.AccountingOnly,
				TemporaryInvoiceHeaderAttribute.Approved,
				TemporaryInvoiceHeaderAttribute.Issued,
				TemporaryInvoiceHeaderAttribute.MasterInvoice,
				TemporaryInvoiceHeaderAttribute.NeedApproval,
				TemporaryInvoiceHeaderAttribute.Void
			})]
		Rejected,
		/// <summary>
		/// Accounted = 7 follows Rejected's implicit 6; from here on no member carries a Name or a
		/// status definition.
		/// </summary>
		Accounted = 7,
		Active = 8,
		All = 9,
		AuthorisationPending = 10,
		AwaitingAuthorisation = 11,
		Cancelled = 12,
		Confirmed = 13,
		Created = 14,
		CreditAwaitingApproval = 15,
		CreditIssued = 16,
		CreditTemporary = 17,
		DeletePending = 18,
		Deleted = 19,
		DeletionRequest = 20,
		Disapproved = 21,
		DocumentsCompleted = 22,
		Hold = 23,
		/// <summary>
		/// ISSUED (24) is a separate member from Issued (4) because enum names are case-sensitive;
		/// MasterInvoice (27) is likewise separate from Master (5).
		/// </summary>
		ISSUED = 24,
		InProgress = 25,
		InvoicedButMissingData = 26,
		MasterInvoice = 27,
		MasterInvoices = 28,
		NoInvoice = 29,
		OverrideRequest = 30,
		PUBLISHED = 31,
		Pending = 32,
		PendingApprovalResults = 33,
		PendingAuthorisation = 34,
		PendingForApproval = 35,
		Posted = 36,
		PreviewAndQueue = 37,
		Process = 38,
		ReadyForIssue = 39,
		Temporary = 40,
		ToBeApproved = 41,
		ToOmit = 42,
		Unconfirmed = 43,
		VoidedAccrued = 44,
		VoidedPosted = 45,
		/// <summary>
		/// PendingPayment takes the next implicit value, 46.
		/// </summary>
		PendingPayment
	}

	/// <summary>
	/// The first five carry a Name with spaces and a KeyValue equal to the member name; Outstanding
	/// (2) and OutStanding (24) differ only in case and are separate members.
	/// </summary>
	public enum SalesInvoiceStatusViewCategory
	{
		[EnumValueData(Name = "All By Invoice Date", KeyValue = "AllByInvoiceDate")]
		AllByInvoiceDate,

		[EnumValueData(Name = "All By Post Date", KeyValue = "AllByPostDate")]
		AllByPostDate,

		[EnumValueData(Name = "Outstanding", KeyValue = "Outstanding")]
		Outstanding,

		[EnumValueData(Name = "Paid", KeyValue = "Paid")]
		Paid,

		[EnumValueData(Name = "Partial", KeyValue = "Partial")]
		Partial,
		/// <summary>
		/// Aged = 5 follows Partial's implicit 4, and no member from here on carries EnumValueData.
		/// </summary>
		Aged = 5,
		All = 6,
		AllClientInvoice = 7,
		AllValues = 8,
		Alldays = 9,
		Allocated = 10,
		Approved = 11,
		AtDate = 12,
		Closed = 13,
		Confirmed = 14,
		CreditNotes = 15,
		CreditNotesNotIssued = 16,
		Draft = 17,
		FullyReceived = 18,
		InvoiceCancelled = 19,
		InvoiceReceipts = 20,
		InvoiceStatus = 21,
		LedgerBreakdownStatus = 22,
		Open = 23,
		OutStanding = 24,
		OutStandingInvoice = 25,
		OutstandingOverdue = 26,
		Overdue = 27,
		PaidPosted = 28,
		PartiallyReceived = 29,
		PostDated = 30,
		ReceiptApplied = 31,
		ReceiptReceived = 32,
		ReceiptStatus = 33,
		ShowAll = 34,
		Supplementary = 35,
		UnPaid = 36,
		Void = 37,
	}

	/// <summary>
	/// HOB is implicitly 15, so ByPassRechargeTax = 16 follows it. Names that differ only in
	/// spelling or case are separate values, for example IS_AUX_MISSING (21), IsAuxMissing (23) and
	/// IsAuxiliaryMissing (24), or TaxLine (33) and Taxline (34).
	/// </summary>
	public enum TemporaryInvoiceDetailAttribute
	{
		Active,
		CalculatedSubtotal,
		Spacer,
		Recharge,
		RechargeWithIncome,
		LacksAuxCodes,
		ExchangeOverride,
		VAT,
		Tax1,
		Tax2,
		Tax3,
		Freight,
		CurrencyLocked,
		SystemGeneratedTax,
		Recovery,
		HOB,
		ByPassRechargeTax = 16,
		CurrencyReadOnly = 17,
		GLRecovery = 18,
		GPROpsAttribute = 19,
		Hbi = 20,
		IS_AUX_MISSING = 21,
		InvoiceAdHocLine = 22,
		IsAuxMissing = 23,
		IsAuxiliaryMissing = 24,
		IsTax = 25,
		IsTaxLine = 26,
		LostMoney = 27,
		NumberingAssigned = 28,
		PendingInvoiceResolutionAttribute = 29,
		PreRechargeRecovery = 30,
		SelectAuxiliary = 31,
		Tax = 32,
		TaxLine = 33,
		Taxline = 34,
		UsedForInvoicing = 35,
	}

	/// <summary>
	/// KeyValue writes each relation as a lower and an upper bound in brackets, with n for no upper
	/// limit, so ZeroOrMore is [0..n] and OneToOne is [1..1]; Name repeats the member name.
	/// </summary>
	public enum TagRelationType
	{
		[EnumValueData(Name = "ZeroOrOne", KeyValue = "[0..1]")]
		ZeroOrOne,
		[EnumValueData(Name = "ZeroOrTwo", KeyValue = "[0..2]")]
		ZeroOrTwo,
		[EnumValueData(Name = "ZeroOrMore", KeyValue = "[0..n]")]
		ZeroOrMore,
		[EnumValueData(Name = "OneToOne", KeyValue = "[1..1]")]
		OneToOne,
		[EnumValueData(Name = "OneToMany", KeyValue = "[1..n]")]
		OneToMany
	}
}
