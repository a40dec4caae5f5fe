/*
 * Defines the auxiliary account dimensions as integer enum members, some of which carry an
 * EnumValueData display Name and stored KeyValue. The first eighteen members take implicit values
 * 0 to 17, and the later members set their values explicitly. Several members are aliases that
 * reuse an earlier value and repeat its attribute, so different member names map to the same
 * number and KeyValue.
 */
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
		/// <summary>
		/// Claims is implicitly 0, and implicit numbering runs up to HFMC3 = 17, which is why the
		/// explicit values below begin at 18.
		/// </summary>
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

		/// <summary>
		/// Aux7 (13) and AUX7 (25) are distinct values whose names differ only by case, so any
		/// case-insensitive name parsing cannot tell them apart.
		/// </summary>
		[EnumValueData(Name = "Aux7", KeyValue = "Aux7")]
		Aux7,

		[EnumValueData(Name = "Aux8", KeyValue = "Aux8")]
		Aux8,

		[EnumValueData(Name = "Aux9", KeyValue = "Aux9")]
		Aux9,

		[EnumValueData(Name = "HFMC1", KeyValue = "HFMC1")]
		HFMC1,

		[EnumValueData(Name = "HFMC3", KeyValue = "HFMC3")]
		HFMC3,
		/// <summary>
		/// Members from here carry no EnumValueData, so a Name or KeyValue lookup finds nothing for
		/// them.
		/// </summary>
		AUO = 18,
		AUX1 = 19,
		AUX2 = 20,
		AUX3 = 21,
		AUX4 = 22,
		AUX5 = 23,
		AUX6 = 24,
		AUX7 = 25,
		Area = 26,
		Aux10 = 27,
		Aux11 = 28,
		Aux12 = 29,
		Aux13 = 30,
		Aux14 = 31,
		Aux15 = 32,
		Aux16 = 33,
		Aux6 = 34,
		Aux7Id = 35,
		Aux7Lookup = 36,
		Aux8Id = 37,
		Aux8Lookup = 38,
		Aux9Id = 39,
		Aux9Lookup = 40,
		AuxGen1 = 41,
		AuxGen2 = 42,
		AuxGen3 = 43,
		AuxGeneral1 = 44,
		AuxGeneral3 = 45,
		AuxGroup = 46,
		AuxVessel = 47,
		Auxiliary7 = 48,
		Auxiliary8 = 49,
		Auxiliary9 = 50,
		AuxiliaryGroup = 51,
		Branch = 52,
		BudgetLine = 53,
		BusinessActivity = 54,
		C = 55,
		ClaimCode = 56,
		ClaimsId = 57,
		CrewRank = 58,
		CrewRankId = 59,
		Default10 = 60,
		Default8 = 61,
		DepartmentId = 62,
		DepartmentLookup = 63,
		DisciplineSubtype = 64,
		EmployeeId = 65,
		EmployeeLookup = 66,
		Entity = 67,
		EntityService = 68,
		EntityVesselId = 69,
		EntityVesselLookup = 70,
		ExpenseCode = 71,
		ExpenseId = 72,
		ExpenseLookup = 73,
		Expenses = 74,
		FunctionalCurrency = 75,
		G1 = 76,
		G3 = 77,
		General = 78,
		General1Id = 79,
		General2 = 80,
		General3Id = 81,
		GroupCode = 82,
		GroupId = 83,
		GroupLookup = 84,
		HFM1 = 85,
		HFM3 = 86,
		/// <summary>
		/// Each explicit value equals the member's position in the list, so these aliases use up
		/// positions 87 to 91 and 94 without taking those numbers. For example, Hfmc1Lookup is 92,
		/// and 87 to 91 and 94 remain unused.
		/// </summary>
		[EnumValueData(Name = "HFMC1", KeyValue = "HFMC1")]
		HFM_C1 = HFMC1,
		[EnumValueData(Name = "HFMC3", KeyValue = "HFMC3")]
		HFM_C3 = HFMC3,
		[EnumValueData(Name = "HFMC1", KeyValue = "HFMC1")]
		HfmC1 = HFMC1,
		[EnumValueData(Name = "HFMC3", KeyValue = "HFMC3")]
		HfmC3 = HFMC3,
		[EnumValueData(Name = "HFMC1", KeyValue = "HFMC1")]
		Hfmc1 = HFMC1,
		Hfmc1Lookup = 92,
		Hfmc1ShortCode = 93,
		[EnumValueData(Name = "HFMC3", KeyValue = "HFMC3")]
		Hfmc3 = HFMC3,
		Hfmc3Lookup = 95,
		Hfmc3ShortCode = 96,
		HfmcTypeOne = 97,
		HfmcTypeThree = 98,
		Insurance = 99,
		InsuranceClaim = 100,
		InsuranceClaims = 101,
		InterCompany = 102,
		InvoiceCode = 103,
		K = 104,
		MiscGeneral1 = 105,
		MiscGeneral2 = 106,
		N = 107,
		NationalityId = 108,
		PDA = 109,
		Ports = 110,
		ProjectId = 111,
		ProjectLookup = 112,
		S = 113,
		Season = 114,
		SeasonalId = 115,
		Service = 116,
		ShortCode = 117,
		Status = 118,
		SubArea = 119,
		Team = 120,
		V = 121,
		VesselEntity = 122,
		VesselManagement = 123,
		VesselManagementId = 124,
		VesselMgmt = 125,
		VesselOwnership = 126,
		VesselRecorded = 127,
		VesselType = 128,
		Vesselmgmt = 129,
		/// <summary>
		/// Vessels equals Vessel (4) and claims equals Claims (0), and each repeats its target's
		/// attribute. Converting 4 or 0 back to a name may therefore give either member name.
		/// </summary>
		[EnumValueData(Name = "Vessel", KeyValue = "Vessel")]
		Vessels = Vessel,
		[EnumValueData(Name = "Claims", KeyValue = "Claims")]
		claims = Claims,

	}

}
