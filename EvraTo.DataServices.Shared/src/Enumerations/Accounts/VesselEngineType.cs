/*
 * Each KeyValue is one more than the member's enum value: MainEngine is 0 with key 1, and
 * AuxiliaryEngine is 1 with key 2.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum VesselEngineType
	{
		[EnumValueDataAttribute(Name = "Main Engine", KeyValue = "1")]
		MainEngine,
		[EnumValueDataAttribute(Name = "Auxiliary Engine", KeyValue = "2")]
		AuxiliaryEngine
	};
}
