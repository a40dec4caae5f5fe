namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	/// <summary>
	/// KeyValues here mix casing and spelling styles, so matching against them must use the exact
	/// strings shown.
	/// </summary>
	public enum AwaitingApprovalInvoiceTypeEnum
	{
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
		/// Name and KeyValue are the reverse of the usual pattern: the KeyValue contains a space
		/// ("Fund Request") while the Name does not.
		/// </summary>
		[EnumValueData(Name = "FundRequest", KeyValue = "Fund Request")]
		FundRequest
	}
}
