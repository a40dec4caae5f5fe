using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	/// <summary>
	/// Each member's KeyValue is a one-letter code; the letters must stay distinct so a stored code
	/// maps back to one member.
	/// </summary>
	public enum VesselTypeAttribute
	{
		[EnumValueDataAttribute(Name = "Cargo", KeyValue = "C")]
		Cargo,
		[EnumValueDataAttribute(Name = "Leisure", KeyValue = "L")]
		Leisure,
		[EnumValueDataAttribute(Name = "OffShore", KeyValue = "O")]
		OffShore
	};

	/// <summary>
	/// Header flags that the SalesInvoiceStatus definitions combine. Appending new members at the
	/// end keeps every existing numeric value unchanged.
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
		HideReference
	}

	/// <summary>
	/// Each status is defined by header flags that must all be set (InclusionAttributes) and flags
	/// that must all be clear (ExclusionAttributes).
	/// </summary>
	public enum SalesInvoiceStatus
	{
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
		/// Draft requires only Active, so it also excludes IsCreditInvoice and
		/// ReversedByCreditNote; without those exclusions every draft credit note would match Draft
		/// as well.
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

		/// <summary>
		/// Unlike Draft, this status does not exclude ReversedByCreditNote.
		/// </summary>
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
		/// Issued does not require Active and excludes only MasterInvoice, so an issued invoice
		/// carrying Void or AccountingOnly still matches here.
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
		/// Master has no ExclusionAttributes, so any active master invoice matches whatever its
		/// other flags are. Because every other status excludes MasterInvoice, none of them
		/// overlaps with this one.
		/// </summary>
		[EnumValueDataAttribute(Name = "Master Invoice")]
		[SalesInvoiceStatusDefinitionAttribute(
			InclusionAttributes = new[]
			{
				TemporaryInvoiceHeaderAttribute.Active,
				TemporaryInvoiceHeaderAttribute.MasterInvoice
			})]
		Master,
		
		/// <summary>
		/// Rejected is Active plus Disapproved; excluding Approved and NeedApproval keeps it apart
		/// from the two approval statuses.
		/// </summary>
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
		Rejected
	}

	/// <summary>
	/// Every KeyValue here is identical to the member name.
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
		Partial
	}

	/// <summary>
	/// Per-line counterpart of the header flags. LacksAuxCodes appears in both enums, but the two
	/// enums have separate numbering.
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
		HOB
	}

	/// <summary>
	/// Each KeyValue is an interval of the form [min..max], where n means no upper limit.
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
