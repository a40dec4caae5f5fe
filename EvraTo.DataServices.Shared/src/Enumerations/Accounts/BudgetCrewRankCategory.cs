/*
 * Crew rank groups whose KeyValue suffixes are not consecutive (00000001, 00000009, 00000010), so
 * never derive a key from the value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetCrewRankCategory
	{
		[EnumValueData(Name = "Senior Officer", KeyValue = "VSHP00000001")]
		SeniorOfficer,

		[EnumValueData(Name = "Junior Officer", KeyValue = "VSHP00000009")]
		JuniorOfficer,

		[EnumValueData(Name = "Ratings", KeyValue = "VSHP00000010")]
		Ratings

	}
}
