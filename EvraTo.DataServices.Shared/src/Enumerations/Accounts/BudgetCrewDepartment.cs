/*
 * Crew departments for budgeting, each with a six-letter KeyValue code; values run 0 to 2 in
 * declaration order.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetCrewDepartment
	{
		[EnumValueData(Name = "Catering/Galley", KeyValue = "CATGAL")]
		CateringGalley,

		[EnumValueData(Name = "Deck / Navigation", KeyValue = "DECNAV")]
		DeckNavigation,

		[EnumValueData(Name = "Engineering", KeyValue = "ENGNRG")]
		Engineering

	}
}
