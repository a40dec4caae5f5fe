namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using EvraTo.DataServices.Shared.DataAttributes;

	/// <summary>
	/// Each member carries a display Name and a stored KeyValue; the KeyValue is what gets
	/// persisted, so renaming a member is harmless but changing a KeyValue breaks matching against
	/// stored data.
	/// </summary>
	public enum Auxiliary
	{
		[EnumValueData(Name = "Claims", KeyValue = "Claims")]
		Claims,

		[EnumValueData(Name = "Seasonal", KeyValue = "Seasonal")]
		Seasonal,

		[EnumValueData(Name = "Nationality", KeyValue = "Nationality")]
		Nationality,

		[EnumValueData(Name = "Rank", KeyValue = "Rank")]
		Rank,

		[EnumValueData(Name = "Vessel", KeyValue = "Vessel")]
		Vessel,

		[EnumValueData(Name = "General 1", KeyValue = "General1")]
		General1,

		[EnumValueData(Name = "General 3", KeyValue = "General3")]
		General3,

		/// <summary>
		/// Shares the display Name "Vessel" with the Vessel member above; only the KeyValue
		/// "EntityVessel" tells the two apart, so lookups must go by KeyValue, not Name.
		/// </summary>
		[EnumValueData(Name = "Vessel", KeyValue = "EntityVessel")]
		EntityVessel,

		[EnumValueData(Name = "Department", KeyValue = "Department")]
		Department,

		[EnumValueData(Name = "Employee", KeyValue = "Employee")]
		Employee,

		[EnumValueData(Name = "Project", KeyValue = "Project")]
		Project,

		[EnumValueData(Name = "Group", KeyValue = "Group")]
		Group,

		[EnumValueData(Name = "Expense", KeyValue = "Expense")]
		Expense,

		[EnumValueData(Name = "Aux7", KeyValue = "Aux7")]
		Aux7,

		[EnumValueData(Name = "Aux8", KeyValue = "Aux8")]
		Aux8,

		[EnumValueData(Name = "Aux9", KeyValue = "Aux9")]
		Aux9,

		[EnumValueData(Name = "HFMC1", KeyValue = "HFMC1")]
		HFMC1,

		[EnumValueData(Name = "HFMC3", KeyValue = "HFMC3")]
		HFMC3

	}

}
