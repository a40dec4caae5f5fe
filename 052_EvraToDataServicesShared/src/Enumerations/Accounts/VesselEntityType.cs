using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	/// <summary>
	/// The entity code is "A", not "E".
	/// </summary>
	public enum VesselEntityType
	{
		[EnumValueDataAttribute(Name = "Entity", KeyValue = "A")]
		Entity,
		[EnumValueDataAttribute(Name = "Vessel", KeyValue = "V")]
		Vessel
	};
}
