/*
 * Crew, tech or all nodes, where KeyValue is not the value; for example, NodeTypeAll is 2 with key
 * "0".
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetNodeType
	{
		[EnumValueData(Name = "Crew", KeyValue = "1")]
		NodeTypeCrew,

		[EnumValueData(Name = "Tech", KeyValue = "2")]
		NodeTypeTech,

		[EnumValueData(Name = "All", KeyValue = "0")]
		NodeTypeAll
	}

}
