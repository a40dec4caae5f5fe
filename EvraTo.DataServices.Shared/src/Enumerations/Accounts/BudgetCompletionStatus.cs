/*
 * Completion and sign-off markers. The first six carry one- or two-letter KeyValue codes.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetCompletionStatus
	{
		[EnumValueData(Name = "Incomplete", KeyValue = "IC")]
		Incomplete,

		[EnumValueData(Name = "Checked", KeyValue = "C")]
		Checked,

		[EnumValueData(Name = "Unchecked", KeyValue = "UC")]
		UnChecked,

		[EnumValueData(Name = "Sign-Off", KeyValue = "S")]
		SignOff,

		[EnumValueData(Name = "Clear Sign-Off", KeyValue = "X")]
		ClearSignOff,

		[EnumValueData(Name = "Pending", KeyValue = "P")]
		Pending,
		/// <summary>
		/// Values 6 to 11 have no EnumValueData, so attribute lookups find nothing for them.
		/// </summary>
		Adjusted = 6,
		Mapped = 7,
		MappedWithAssumption = 8,
		NoChanges = 9,
		OperationalCostMissing = 10,
		Unmapped = 11,

	}
}
