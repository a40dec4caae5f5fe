/*
 * Lists vessel-related entity kinds, where only Entity and Vessel carry display names and stored
 * key codes.
 */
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
		Vessel,
		/// <summary>
		/// Members from here on have no attribute, so no stored code maps to them; their explicit
		/// numbers continue after Entity (0) and Vessel (1).
		/// </summary>
		APL = 2,
		AccountingCompany = 3,
		CAR = 4,
		Company = 5,
		MarineOperator = 6,
		Master = 7,
		Office = 8,
		Owner = 9,
		Ship = 10,
		ShipManager = 11,
		TheShip = 12,
		VesselAccount = 13,
	};
}
