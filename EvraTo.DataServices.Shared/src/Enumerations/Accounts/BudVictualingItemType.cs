/*
 * Victualing item categories with short KeyValue codes.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudVictualingItemType
	{
		[EnumValueData(Name = "Victualing", KeyValue = "VI")]
		Victualing,

		[EnumValueData(Name = "Other Type", KeyValue = "OT")]
		OtherType,
		/// <summary>
		/// Steward has no EnumValueData, so it has no Name or KeyValue.
		/// </summary>
		Steward = 2,
	}
}
