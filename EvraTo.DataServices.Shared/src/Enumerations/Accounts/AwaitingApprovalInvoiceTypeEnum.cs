/*
 * Invoice categories for approval queues. Only the first seven members and the Commitment alias
 * carry a display Name and a KeyValue through EnumValueData; the rest are bare numbers.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum AwaitingApprovalInvoiceTypeEnum
	{
		/// <summary>
		/// Enum.Parse of this KeyValue, "NonPO", returns NonPO (29), not this member (0), so
		/// resolve keys through the attribute instead.
		/// </summary>
		[EnumValueData(Name = "Non Purchase Order", KeyValue = "NonPO")]
		NonPurchaseOrder,

		[EnumValueData(Name = "Commitments", KeyValue = "COMMIT")]
		Commitments,

		[EnumValueData(Name = "Advances", KeyValue = "ADVANCES")]
		Advances,

		[EnumValueData(Name = "Agent Invoices", KeyValue = "AGENTINVOICES")]
		AgentInvoices,

		[EnumValueData(Name = "Crew Allotment", KeyValue = "CrewAllotment")]
		CrewAllotment,

		[EnumValueData(Name = "Crew Payroll", KeyValue = "CrewPayroll")]
		CrewPayroll,

		/// <summary>
		/// Here the KeyValue contains the space ("Fund Request") and the Name does not, so match
		/// lookups against the exact string.
		/// </summary>
		[EnumValueData(Name = "FundRequest", KeyValue = "Fund Request")]
		FundRequest,
		Advance = 7,
		AgentAdvances = 8,
		AgentInvoice = 9,
		Agents = 10,
		AgentsInvoice = 11,
		All = 12,
		Allotment = 13,
		AuthorisedPreCoding = 14,
		AwaitingApprovalAdvances = 15,
		AwaitingApprovalInvoices = 16,
		/// <summary>
		/// Commitment shares value 1 with Commitments, so ToString of 1 may give either name, and
		/// the next explicit value is 18.
		/// </summary>
		[EnumValueData(Name = "Commitments", KeyValue = "COMMIT")]
		Commitment = Commitments,
		CostApproval = 18,
		CostApprovalInvoices = 19,
		CrewAccrual = 20,
		CrewAdvances = 21,
		CrewAllotmentInvoice = 22,
		CrewExpense = 23,
		CrewPayrollInvoice = 24,
		Invoice = 25,
		InvoicePostingRequest = 26,
		InvoiceRequest = 27,
		/// <summary>
		/// NONPO, NonPO and NonPo differ only by case, so case-insensitive parsing cannot tell them
		/// apart.
		/// </summary>
		NONPO = 28,
		NonPO = 29,
		NonPOInvoice = 30,
		NonPo = 31,
		None = 32,
		Normal = 33,
		OutstandingAdvances = 34,
		OutstandingAgentInvoice = 35,
		Payment = 36,
		Payroll = 37,
		PayrollMonthEnd = 38,
		PostApproval = 39,
		PreCoding = 40,
		RepProcessing = 41,
		ResponsibleEnteringMgmt = 42,
		ResponsibleLeftMgmt = 43,
		SumupTotalDetails = 44,
		Ticket = 45,
		Vessel = 46,
		VoucherPrepaymentInvoice = 47,
	}
}
